/*
 * Starts the app: initializes core state, applies theme colors, builds the XAML page, opens the
 * database, wires handlers, then starts the main page. Changes on the shared
 * CoreRun_Property_Instance trigger user-data sync or a default-page check. Tapped local
 * notifications go to CoreNotification_Open. Paired CorePerformance.Track calls (true to start,
 * false to stop) time each stage.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CoreWSM;
using CoreWSM.render;
using CoreWSM.debug;
using CoreWSM.language;
using Plugin.LocalNotification.EventArgs;
using CoreWSM.interfaces;

namespace GALLAVAN
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class App : Application {

		public App(){
			CorePerformance.Track("App", true);
			// Any exception skips the remaining steps and goes to Sentry.
			try{
				CoreWSM.CoreMaster.MainPageInit();

				CoreColor.AppHighlight = Color.FromHex("#9d1f1f");
				CoreColor.AppUserBackground1 = Color.FromHex("#9d1f1f");
				CoreColor.AppUserBackground2 = Color.FromHex("#ff3535");
				CoreColor.HeaderBackgroundColor = Color.FromHex("#ff3535");
				CoreColor.AppFrameBorderColor = CoreColor.AppHighlight;

				CorePerformance.Track("App InitializeComponent", true);
				InitializeComponent();
				CorePerformance.Track("App InitializeComponent", false);

				CorePerformance.Track("App CoreDB", true);
				CoreDB.Initialize();
				CorePerformance.Track("App CoreDB", false);

				// Only these names act: the language and the three notification settings trigger a
				// user sync, and finishing first setup re-checks the default flyout page.
				CoreWSM.CoreViewmodel.CoreRun_Property_Instance.PropertyChanged += async (sender, e)=>{
					CoreLog.debug("App CoreRun_Instance_PropertyChanged " + e.PropertyName);
					try{
						switch(e.PropertyName){
							case nameof(CoreLanguage.Language_Selected):
								Sync_User_And_Notification();
								break;
							case nameof(CoreClientSetting.First_Setup_Finish):
								DependencyService.Get<IPage_Manager>().Check_Flyout_Default_Page();
								break;
							case nameof(CoreClientSetting.Notification_Silence):
							case nameof(CoreClientSetting.Notification_Vibrate):
							case nameof(CoreClientSetting.Notification_LED):
								Sync_User_And_Notification();
								break;
						}
					} catch (Exception ex){ CoreExceptionHandler.SentryException(ex); }
				};

				Plugin.LocalNotification.LocalNotificationCenter.Current.NotificationActionTapped += (Plugin.LocalNotification.EventArgs.NotificationActionEventArgs e)=>{
					CoreLog.debugJSON("CorePush App NotificationTapped", e);
					CoreWSM.CoreNotification_Open.Delegate(e);
				};

				// Also rerun from the handler above when First_Setup_Finish changes.
				DependencyService.Get<IPage_Manager>().Check_Flyout_Default_Page();
				CoreNotification_Center.Init();

				CorePerformance.Track("App MainPageStarted", true);
				CoreWSM.CoreMaster.MainPageStarted();
				CorePerformance.Track("App MainPageStarted", false);
			} catch (Exception e){ CoreExceptionHandler.SentryException(e); }
			// Sits outside the try, so the "App" timer closes even after a failure.
			CorePerformance.Track("App", false);
		}

		protected override void OnResume(){
			CoreLog.debug("App OnResume");
			base.OnResume();
			// Not awaited, so OnResume returns at once and the check runs on the thread pool.
			Task.Run(async () => {
				CoreUserSync.Check_Sync_Init();
			});
		}


		async void Sync_User_And_Notification(){
			await Task.Run(async ()=>{
				DependencyService.Get<IUser_Manager>().Sync_User_Data(true);
			});
		}
	}
}
