/*
 * Hosts the application lifecycle. OnCreate sets up the native plugin, the screen and the boot
 * form, then loads the soft-key and text tables from record 1. OnUpdate runs the form manager each
 * frame, times out the jingle and sets the frame rate; on an exception it shows an error dialog
 * and, if a save exists, saves the game and appends an error trace to system save slot 2.
 * SetJingle and OnUpdate share the static jingle fields, and the music volume is muted while a
 * jingle is set.
 */
using System;
using kairo.unity.ui;
using kairo.unity.form;
using kairo.unity.util;
using kairo.unity.io;
using kairo.common.cfg;

using form;
using network;
using system.form;

namespace main
{
	public class Main : IApplication
	{
		/// <summary>
		/// Set only through SetJingle. While it is non-null, channel 0 is muted.
		/// </summary>
		public static SoundBase jingle_ = null;
		/// <summary>
		/// Counts down only on updates where the jingle's state is 3 or 0.
		/// </summary>
		public static int jingleWait_ = 0;
		
		public Main()
		{
			Init(this);
		}
		
		public static Main GetInstance()
		{
			return (Main)IApplication.GetCurrentApp();
		}
		
		protected override void OnCreate()
		{
			base.OnCreate();
			native.AppPlugin.Init(Language.Get(), Config.PRINT, Config.BASE64_PUBLIC_KEY);

			// 画面サイズ
			SetViewport(240, 280);
			
			AppData appData = AppData.GetInstance();

			Canvas canvas = Canvas.GetInstance();
			canvas.SetBackground(Graphics.GetColorOfRGB(0, 0, 0));

			FormManager formManager = FormManager.GetInstance();
			canvas.SetDisplayCurrent(this);

			// ソフトキーデフォルト
			if(String.Empty == LoginForm.GetKey())
				LoginForm.SetKey(); 

			// The boot form is made current before the tables are read, so a failed load still
			// leaves a form to run.
			formManager.ChangeCurrentForm(appData.frmBoot_, false);
			
			JarInflater inflater = null;
			try
			{
				String[] strs = null;
				String[][] strss = null;
				// Reading or parsing errors are logged only when PRINT is on. The tables that were
				// not set keep their previous contents, and the finally block still closes the
				// inflater.
				inflater = new JarInflater(RecordStore.ReadRecord(1, 0));
				// Softkey
				strs  = StringUtil.LoadStringArray(inflater, "softkey.txt");
				if (strs != null)
				{
					strss = new String[strs.Length][];
					for (int i = 0; i < strss.Length; i++)
					{
						strss[i] = StringUtil.Split(strs[i], "\t", false, false, false);
					}

					Language.SetSoftLabelTable(strss);
				}
				// Text
				strs = StringUtil.LoadStringArray(inflater, "text.txt");
				if (strs != null)
				{
					strss = new String[strs.Length][];
					for (int i = 0; i < strss.Length; i++)
					{
						// Text entries hold a literal backslash-n, which becomes a real line break
						// before the tab split.
						strs[i] = StringUtil.Replace(strs[i], "\\n", "\n");
						strss[i] = StringUtil.Split(strs[i], "\t", false, false, false);
					}
					
					Language.SetTextTable(strss);
				}
				
			}
			catch (Exception e)
			{
				if (Config.PRINT)
				{
					Log.Info(e);
				}
			}
			finally
			{
				if (inflater != null)
				{
					inflater.Close();
				}
			}
		}

		protected override void OnUpdate()
		{
			AppData appData = AppData.GetInstance();
			Canvas canvas = Canvas.GetInstance();
			FormManager formManager = FormManager.GetInstance();
			
			try
			{
				// The rate is reset to 20 every update. The config overrides below run in order,
				// so the last matching one wins; the slow key beats the fast key when both apply.
				formManager.SetTargetFps(20);
				// 処理
				formManager.Execute();
				
				if(jingle_ != null)
				{
					if(jingle_.GetState() == 3 ||
					   jingle_.GetState() == 0)
					{
						// The counter is post-decremented. With a wait of 20, the jingle is
						// cleared on the 21st qualifying update, when 0 is compared.
						if(jingleWait_-- <= 0)
						{
							SetJingle(null);
						}
					}
				}

				if (Config.FPS_UNLIMITED)
				{
					formManager.SetTargetFps(120);
				}
				if (Config.DEBUG_FAST && canvas.CheckKeyState(16))
				{
					formManager.SetTargetFps(400);
				}
				if (Config.DEBUG_SLOW && canvas.CheckKeyState(1024))
				{
					formManager.SetTargetFps(2);
				}
				
				// Unity ignores targetFrameRate while vSync is on, so vSync is turned off first.
				UnityEngine.QualitySettings.vSyncCount = 0;
				UnityEngine.Application.targetFrameRate = formManager.GetTargetFps();
			}
			catch (NotPermitException e)
			{
				Dialog dialog = new Dialog(0, Language.LT("確認", String.Empty));
				dialog.SetText(Language.LT("起動できません。", String.Empty) + "<br>" + e.DisplayMessage);
				dialog.Show();
				
				formManager.RemoveAllForms();
				
				// The app terminates only if no form survives RemoveAllForms.
				if (formManager.GetFormsNum() == 0)
				{
					Terminate();
				}
			}
			catch (Exception e)
			{
				if (Config.PRINT)
				{
					Log.Info(e);
				}
				
				bool isSpForm = false;
				if(appData.save_ == null)
				{	
					Dialog dialog = new Dialog(0, Language.LT("ｴﾗｰ", String.Empty));
					dialog.SetText(Language.LT("エラーが発生しました。", String.Empty) + (Config.DEBUG ? "\n" + e : String.Empty));
					
					dialog.Show();

					if ((canvas.GetKeypadState() & 2048) != 0)
					{
						isSpForm =  true;
					}
				}
				else
				{
					// The game is saved before the trace is written, so the game save is not
					// affected by the log write below.
					appData.SaveGame(true, true);

					String forms = String.Empty;
					for (int i = 0; i < formManager.GetFormsNum(); i++)
					{
						forms = forms + formManager.GetForm(i) + "\n";
					}
					
					String[] strs = appData.sysSave_.strs;
					
					String old  = strs[2];
					// Each crash appends a version tag, the exception and the form stack, one form
					// per line, to the earlier log.
					String data = old + "ver:" + 101 + "," + e + ":" + forms;
					
					strs[2] = data;
					// Only the last 1024 characters are kept. For example, a 1500-character log is
					// cut from index 476.
					if (java.lang.StringEx.Length(strs[2]) > 1024)
					{
						strs[2] = java.lang.StringEx.SubstringJ(strs[2], java.lang.StringEx.Length(strs[2]) - 1024);
					}
					
					try
					{
						// A failure while saving the log is ignored, so the error dialog and form
						// cleanup still happen.
						appData.SaveSystem();
					}
					catch (Exception)
					{
					}
					
					Dialog dialog = new Dialog(0, Language.LT("ｴﾗｰ", String.Empty));
					dialog.SetText(Language.LT("エラーが発生しました。", String.Empty) + (Config.DEBUG ? "\n" + e : String.Empty));
					
					dialog.Show();

					if ((canvas.GetKeypadState() & 2048) != 0)
					{
						isSpForm =  true;
					}
				}
				
				if (isSpForm)
				{
					formManager.RemoveAllForms();
					formManager.Push(new SpForm(e));
				}
				else
				{
					formManager.RemoveAllForms();
				}
				
				if (formManager.GetFormsNum() == 0)
				{
					Terminate();
				}
			}
		}
		
		protected override void OnDraw()
		{
			try
			{
				FormManager formManager = FormManager.GetInstance();
				formManager.OnDraw();
			}
			catch (Exception e)
			{
				Log.Info(e);
			}
		}

		protected override void OnResume()
		{
			if (NetController.GetInstance().IsConnectionActive())
			{
				try
				{
					NetController.GetInstance().ConnectRequestResume();
				}
				catch (Exception e)
				{
					FormManager formManager = FormManager.GetInstance();
					formManager.Push(SubForm.MakeDialog(e.ToString()));
				}
			}
			// While the login page is open, the user id request is started again as a coroutine
			// after resume.
			if( LoginForm.isOpenLoginPage())
			{
				LoginForm loginForm = new LoginForm(-1);
				GetInstance().StartCoroutine( loginForm.GetUsrObjIdFromSrv( LoginForm.GetKey()));	
			}
		}

		protected override void OnSuspend()
		{
			analytics.AnalyticsTracker.DispatchPageView();
			
			if (NetController.GetInstance().IsConnectionActive())
			{
				try
				{
					NetController.GetInstance().ConnectRequestSuspend();
				}
				catch (Exception e)
				{
					Log.Info(e);
				}
			}
		}

		protected override void OnDestroy()
		{
			native.AppPlugin.Finish();
			NetController.GetInstance().Stop();
		}
		
		public static void SetJingle(SoundBase sound, int wait = 20)
		{
			AppData appData = AppData.GetInstance();
			SoundPlayer soundPlayer = SoundPlayer.GetInstance();

			jingle_ = sound;
			jingleWait_ = wait;
			if(jingle_ == null)
			{
				// The stored volume setting is scaled by 51. For example, a setting of 5 gives
				// 255.
				soundPlayer.SetVolume(0, appData.sysSave_.ints[3] * 51);
			}else{
				soundPlayer.SetVolume(0, 0);
			}
		}

		public static SoundBase GetJingle()
		{
			return jingle_;
		}
		
		public override FormManagerBase GetFormManager()
		{
			return FormManager.GetInstance();
		}
	}
}
