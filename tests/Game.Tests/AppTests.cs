/*
 * Drives Main through Create and Frame as the engine would, against a temporary record folder
 * seeded only with record "1" from the shared folder, and checks boot, crash handling, a cut save,
 * a permit failure, jingle muting, and pause, resume and quit. The constructor and Dispose reset
 * the shared singletons and statics the tests touch (form stack, Dialog.shown_, AppData saves,
 * Config, Canvas keypad, LoginForm), because every test in the "app" collection sees the same
 * instances; xUnit runs a collection's tests one at a time. The crash tests read back records "2"
 * and "3" to see what the app wrote.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using kairo.common.cfg;
using kairo.unity.form;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using network;
using system.form;

namespace Game.Tests
{
	/// <summary>The app as the engine drives it: start, crash handling, jingle, pause, resume and quit.</summary>
	[Collection("app")]
	public class AppTests : IDisposable
	{
		/// <summary>
		/// Read once per test so Dispose can put the shared folder back; the Guid in "N" form keeps
		/// each test's folder apart.
		/// </summary>
		private readonly string oldFolder_ = RecordStore.Folder;
		private readonly string folder_ = Path.Combine(Path.GetTempPath(), "apptests-" + Guid.NewGuid().ToString("N"));

		/// <summary>A form whose update throws.</summary>
		private class Thrower : FormBase
		{
			private readonly Exception e_;
			public Thrower(Exception e) { e_ = e; }
			public override bool Update() { throw e_; }
		}

		public AppTests()
		{
			Directory.CreateDirectory(folder_);
			// Only record "1" is copied, so any record "2" or "3" found later was written by the
			// app during the test.
			File.Copy(Path.Combine(oldFolder_, "1"), Path.Combine(folder_, "1"));
			RecordStore.Folder = folder_;
			form.FormManager.GetInstance().RemoveAllForms();
			Dialog.shown_.Clear();
			// A fresh system save and no game save, so each boot has to load or create save_
			// itself.
			AppData.GetInstance().sysSave_ = new SaveData(32, 16);
			AppData.GetInstance().save_ = null;
		}

		public void Dispose()
		{
			RecordStore.Folder = oldFolder_;
			Directory.Delete(folder_, true);
			Config.FPS_UNLIMITED = false;
			Canvas.GetInstance().keypadState_ = 0;
			LoginForm.openLoginPage_ = false;
			LoginForm.key_ = "";
		}

		/// <summary>
		/// Stops calling Frame as soon as the app terminates, so a boot that fails on its first
		/// frame is not driven further.
		/// </summary>
		private static Main Start(int frames)
		{
			Main app = new Main();
			app.Create();
			for (int i = 0; i < frames && !app.IsTerminated(); i++) app.Frame();
			return app;
		}

		[Theory]
		[InlineData(false, 20)]
		[InlineData(true, 120)]
		public void Start_BootFormLoadsTablesAndSetsRate(bool unlimited, int fps)
		{
			Config.FPS_UNLIMITED = unlimited;
			Main app = Start(5);

			AppData appData = AppData.GetInstance();
			Assert.False(app.IsTerminated());
			Assert.Same(appData.frmBoot_, form.FormManager.GetInstance().GetCurrentForm());
			Assert.NotEmpty(appData.skillData_);
			Assert.NotNull(appData.save_);
			// The loaded language table maps the half-width key to full-width text, and the error
			// line gains its second line.
			Assert.Equal("エラー", Language.LT("ｴﾗｰ", ""));
			Assert.Equal("エラーが発生しました。\nアプリを終了します。", Language.LT("エラーが発生しました。", ""));
			Assert.Contains(Language.softLabelTable_, row => row[0] == "戻る" && row[1] == "戻る");
			Assert.Equal(fps, UnityEngine.Application.targetFrameRate);
		}

		/// <summary>
		/// Keypad 2048 with a loaded save expects an SpForm left running with the exception on
		/// screen; keypad 0 expects an empty stack and termination; an unloaded save expects no
		/// records "2" or "3".
		/// </summary>
		[Theory]
		[InlineData(0, true)]
		[InlineData(2048, true)]
		[InlineData(0, false)]
		public void Crash_SavesLogAndEndsOrOpensSpForm(int keypad, bool loaded)
		{
			Main app = Start(1);
			AppData appData = AppData.GetInstance();
			if (!loaded) appData.save_ = null;
			else
			{
				appData.save_.ints[10] = 7;
				appData.zissekiData_[0].ChangeState(data.ZissekiData.STATE_CLEAR);
			}
			// A full 1024-character log, so the checks below show the new entry lands at the end
			// while the length stays 1024.
			appData.sysSave_.strs[2] = new string('x', 1024);
			Canvas.GetInstance().keypadState_ = keypad;
			form.FormManager formManager = form.FormManager.GetInstance();
			formManager.Push(new Thrower(new InvalidOperationException("boom")));

			app.Frame();

			Dialog dialog = Assert.Single(Dialog.shown_);
			Assert.Equal("エラー", dialog.title_);
			Assert.Equal("エラーが発生しました。\nアプリを終了します。", dialog.text_);
			if (keypad == 2048)
			{
				Assert.IsType<SpForm>(formManager.GetCurrentForm());
				Assert.Equal(1, formManager.GetFormsNum());
				Assert.False(app.IsTerminated());
				Assert.Contains(Canvas.GetInstance().GetGraphics().Texts(), t => t.StartsWith("System.InvalidOperationException: boom"));
			}
			else
			{
				Assert.Equal(0, formManager.GetFormsNum());
				Assert.True(app.IsTerminated());
			}
			Assert.Equal(loaded, File.Exists(Path.Combine(folder_, "2")));
			Assert.Equal(loaded, File.Exists(Path.Combine(folder_, "3")));
			if (!loaded) return;

			string log = appData.sysSave_.strs[2];
			Assert.Equal(1024, log.Length);
			Assert.StartsWith("x", log);
			Assert.Contains("ver:101,System.InvalidOperationException: boom", log);
			// The entry closes with the form stack from bottom to top, one type name per line.
			Assert.EndsWith(":main.BootForm\nGame.Tests.AppTests+Thrower\n", log);

			// The next boot reads both saves back.
			appData.sysSave_ = new SaveData(32, 16);
			appData.save_ = null;
			Canvas.GetInstance().keypadState_ = 0;
			formManager.RemoveAllForms();
			Start(1);
			Assert.Equal(log, appData.sysSave_.strs[2]);
			Assert.Equal(7, appData.save_.ints[10]);
			Assert.Equal(data.ZissekiData.STATE_CLEAR, appData.zissekiData_[0].state_);
			Assert.NotNull(appData.GetMyHuman());
		}

		[Fact]
		public void ShortSave_ShowsErrorAndEndsWithoutOverwriting()
		{
			// A two-byte record "3"; the boot must fail with the error dialog and leave the file
			// byte for byte as it was.
			byte[] cut = { 68, 0 };
			File.WriteAllBytes(Path.Combine(folder_, "3"), cut);

			Main app = Start(1);

			Dialog dialog = Assert.Single(Dialog.shown_);
			Assert.Equal("エラーが発生しました。\nアプリを終了します。", dialog.text_);
			Assert.True(app.IsTerminated());
			Assert.Equal(cut, File.ReadAllBytes(Path.Combine(folder_, "3")));
		}

		[Fact]
		public void NotPermit_ShowsCannotStartAndEnds()
		{
			Main app = Start(1);
			form.FormManager.GetInstance().Push(new Thrower(new NotPermitException("期限切れ")));

			app.Frame();

			Dialog dialog = Assert.Single(Dialog.shown_);
			Assert.Equal("確認", dialog.title_);
			Assert.Equal("起動できません。<br>期限切れ", dialog.text_);
			Assert.Equal(0, form.FormManager.GetInstance().GetFormsNum());
			Assert.True(app.IsTerminated());
			// A permit failure ends the app without writing record "3".
			Assert.False(File.Exists(Path.Combine(folder_, "3")));
		}

		[Fact]
		public void Jingle_MutesMusicUntilStoppedAndWaitRunsOut()
		{
			Main app = Start(1);
			AppData.GetInstance().sysSave_.ints[3] = 5;
			SoundPlayer player = SoundPlayer.GetInstance();
			SoundBase sound = new SoundBase() { state_ = 1 };

			// Music volume 0 drops to 0 while the jingle plays; after its state turns 3 it stays
			// muted for two more frames, and on the third the jingle is cleared and volume returns
			// to 255.
			Main.SetJingle(sound, 2);
			Assert.Equal(0, player.GetVolume(0));
			for (int i = 0; i < 5; i++) app.Frame();
			Assert.Same(sound, Main.GetJingle());

			sound.state_ = 3;
			app.Frame();
			app.Frame();
			Assert.Equal(0, player.GetVolume(0));
			app.Frame();
			Assert.Null(Main.GetJingle());
			Assert.Equal(255, player.GetVolume(0));
		}

		[Fact]
		public void PauseResumeQuit_ReachTrackerServerSignInAndPlugin()
		{
			Main app = Start(1);
			// The tracker and plugin counters are static and shared by every test, so only the
			// rise from these starting values is checked.
			int dispatched = analytics.AnalyticsTracker.dispatched_;
			int finished = native.AppPlugin.finishCount_;
			LoginForm.openLoginPage_ = true;
			LoginForm.key_ = "key1";
			// A UDP server on a free loopback port that records every command it receives, so the
			// order of suspend, resume and logout can be read back.
			server.GameServer server = new server.GameServer(true, 0);
			NetController net = NetController.GetInstance();
			try
			{
				net.StartUDP("127.0.0.1", server.Port, "pw");

				app.Pause();
				Assert.True(net.Suspend);
				app.Resume();
				Assert.False(net.Suspend);
				app.Quit();

				Assert.Equal(dispatched + 1, analytics.AnalyticsTracker.dispatched_);
				Assert.Contains("key1", LoginForm.asked_);
				Assert.Equal(finished + 1, native.AppPlugin.finishCount_);
				Assert.False(net.IsConnectionActive());
				short[] ids = server.GetReceived().Select(r => r.Id)
					.Where(id => id == NetCommand.H_SUSPEND || id == NetCommand.H_RESUME || id == NetCommand.SYS_H_REQUEST_LOGOUT).ToArray();
				Assert.Equal(new[] { NetCommand.H_SUSPEND, NetCommand.H_RESUME, NetCommand.SYS_H_REQUEST_LOGOUT }, ids);
			}
			finally
			{
				// Runs even when an assertion fails, so the connection and the server's socket do
				// not carry over into the next test.
				net.Stop();
				server.Close();
			}
		}
	}
}
