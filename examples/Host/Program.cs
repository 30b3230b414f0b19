// Does the engine's part and no more: creates the app, sends it the engine's calls (create; each
// frame update then draw, at most N frames or until the app ends; pause and resume once; quit) and
// prints what the last frame drew and the dialogs shown.
using System;
using kairo.unity.ui;

public static class Program
{
	public static int Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 20;
		main.Main app = new main.Main();
		app.Create();
		int frame = 0;
		while (frame < frames && !app.IsTerminated())
		{
			app.Frame();
			frame++;
		}
		Console.WriteLine("frames: " + frame + (app.IsTerminated() ? " (app ended)" : ""));
		Console.WriteLine("last frame drew:");
		foreach (string text in Canvas.GetInstance().GetGraphics().Texts()) Console.WriteLine("  " + text);
		if (!app.IsTerminated())
		{
			app.Pause();
			app.Resume();
		}
		app.Quit();
		Console.WriteLine("dialogs shown:");
		foreach (Dialog dialog in Dialog.shown_) Console.WriteLine("  " + dialog);
		return 0;
	}
}
