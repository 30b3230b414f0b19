// Stand-in for the in-house framework's refusal to start (kairo.unity.util.NotPermitException): its
// DisplayMessage is the text shown to the user.
namespace kairo.unity.util
{
	public class NotPermitException : System.Exception
	{
		public string DisplayMessage;

		public NotPermitException(string displayMessage) : base(displayMessage) { DisplayMessage = displayMessage; }
	}
}
