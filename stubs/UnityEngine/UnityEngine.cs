// Stand-in for the engine (UnityEngine): a plain stand-in with only the members this program calls.
using System.Collections;

namespace UnityEngine
{
	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Application
	{
		public static int targetFrameRate;
	}

	public class Coroutine
	{
	}

	public class MonoBehaviour
	{
		/// <summary>Runs the routine through to its end at once: there is no engine loop to step it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext())
			{
			}
			return new Coroutine();
		}
	}
}
