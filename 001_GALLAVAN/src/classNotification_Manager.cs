/*
 * Schedules two kinds of local reminders, Motivation and Progress, and is registered with the
 * Xamarin.Forms DependencyService as the INotification_Manager implementation.
 * Check_All_Notification runs on a background task. For each kind that is switched on, it asks
 * CoreNotification_Manager to resync that kind when CoreClock.checkDaysDiffs returns true for the
 * kind's stored last sync time and a value of 7. Create_Type_Notification takes a kind name and an
 * interval view model. It walks each date the interval yields, adds the kind's stored hour of day,
 * and sends one notification for each resulting time that is still in the future. Both methods
 * report exceptions through CoreExceptionHandler.SentryException instead of rethrowing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CoreWSM;
using CoreWSM.config;
using CoreWSM.debug;
using CoreWSM.helper;
using CoreWSM.interfaces;
using CoreWSM.manager;
using CoreWSM.viewmodel;
using Forms9Patch;
using GALLAVAN.fenrotia;
using GALLAVAN.ic_class;
using GALLAVAN.ic_db;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(GALLAVAN.ic_service.classNotification_Manager))]
namespace GALLAVAN
{
    namespace ic_service
    {
        class classNotification_Manager : INotification_Manager
        {
            /// <summary>
            /// Check alle Notification
            /// </summary>
		    public void Check_All_Notification()
		    {

                if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classNotification_Manager Check_All_Notification start", false); }

                // The work is queued with Task.Run and not awaited, so the method returns before
                // any resync starts. Exceptions are caught inside the lambda, so none reach the
                // caller.
                Task.Run(async () => {
                    try
                    {
                        CorePerformance.Track("classNotification_Manager Check_Sync_Notification", true);

                        // Each kind is checked on its own, so one run can resync both. Because &&
                        // short-circuits, the last sync date is not read for a kind that is
                        // switched off.
                        if ((CoreRun.Get<bool>("Notification_Motivation")) &&
                            (CoreClock.checkDaysDiffs(CoreRun.Get<DateTime>("Notification_Motivation_Last_Sync_DateTime"), CoreClockFormat.Date_Config_EN, 7)))
                        {
                            CoreNotification_Manager.Resync_Type_Notification("Motivation");
                        }
                        if ((CoreRun.Get<bool>("Notification_Progress")) && 
                            (CoreClock.checkDaysDiffs(CoreRun.Get<DateTime>("Notification_Progress_Last_Sync_DateTime"), CoreClockFormat.Date_Config_EN, 7)))
                        {
                            CoreNotification_Manager.Resync_Type_Notification("Progress");
                        }

                        CorePerformance.Track("classNotification_Manager Check_Sync_Notification", false);
                    } catch (Exception Ex)
                    {
                        CoreExceptionHandler.SentryException(Ex);
                    }
                });

            }

            /// <summary>
            /// Sends at most one kind per call. Names other than "Motivation" and "Progress", or a
            /// kind that is switched off, send nothing. The interval model supplies the step
            /// (Interval_Run), the start and end date-times, and the value stored on each
            /// notification (Interval_In).
            /// </summary>
            public void Create_Type_Notification(string Notification_Type_In, viewmodelCoreNotification_Interval CoreNotification_Interval_In)
            {
                if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classNotification_Manager Create_Type_Notification " + Notification_Type_In + " start", false); }

                try
                {
                    double Add_Hour_Seconds;
                    // The stored hour gets ":00" appended before parsing. For example, a stored
                    // "08:30" becomes "08:30:00", which is 8 h 30 min, so Add_Hour_Seconds is
                    // 30600. A value that fails to parse throws, and the outer catch then ends the
                    // call with nothing sent.
                    TimeSpan Add_Hour_TimeSpan = TimeSpan.Parse(CoreRun.Get<string>("Notification_Hour_" + Notification_Type_In) + ":00");
                    Add_Hour_Seconds = Math.Round(Add_Hour_TimeSpan.TotalSeconds, 0);

                    if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("SyncNotification add seconds " + Add_Hour_Seconds.ToString(), false); }

                    if ((Notification_Type_In == "Motivation") && (CoreRun.Get<bool>("Notification_Motivation")))
                    {
                        if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("SyncNotification Resync add Motivation", false); }
                        if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("SyncNotification Resync add Motivation to notification list", false); }

                        // One Random is created per call, so every reminder in this run draws its
                        // text from the same sequence.
                        Random random = new Random();

                        // Each base date-time from EachInterval is shifted by the hour offset. For
                        // example, midnight of a day plus 30600 seconds gives 08:30 on that day.
                        foreach (DateTime Each_DateTime in CoreClock.EachInterval(CoreNotification_Interval_In.Interval_Run, CoreNotification_Interval_In.Interval_Start_DateTime, CoreNotification_Interval_In.Interval_End_DateTime, CoreClockFormat.Date_Config_EN_TS))
                        {
                            if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("SyncNotification Resync add Motivation to notification list " + Each_DateTime.ToString(), false); }

                            DateTime check = Each_DateTime.AddSeconds(Add_Hour_Seconds);
                            if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("SyncNotification Resync add Motivation notification in " + check.ToString(), false); }

                            // Only times strictly later than now are sent. A slot that is already
                            // past, or exactly now, is logged and skipped, so a resync later in
                            // the day does not re-create earlier slots.
                            if (check > CoreClock.DateTimeNow(CoreClockFormat.Date_Config_EN_TS))
                            {
                                if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("SyncNotification Resync can add Motivation notification in " + check.ToString(), false); }

                                // random.Next(0, Count) returns 0 to Count-1, so any text entry
                                // can be picked. The entry's Value is used as a Translator key. If
                                // the text collection is empty, ElementAt throws and the catch
                                // ends the call.
                                CoreNotification.Send(new NotificationWSM {
                                    Channel_ID = CorePushConfig.Notification_ID_Global,
                                    Title = Translator.Instance["App_Name"],
                                    Message = Translator.Instance[ConfigProject.Motivation_Notification_Text.ElementAt(random.Next(0, ConfigProject.Motivation_Notification_Text.Count)).Value],
                                    Vibrate = CoreRun.Get<bool>("Notification_Vibrate"),
                                    Notify_DateTime_Local = check,
                                    Notification_Type = Notification_Type_In,
                                    Notification_Interval = CoreNotification_Interval_In.Interval_In
                                });
                            } else
                            {
                                if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("SyncNotification Resync not add Motivation notification in " + check.ToString(), false); }
                            }

                        }

                    }

                    // The selected attempt row is read once, before the loop. First throws when no
                    // try_list row has the Try_ID stored in Try_ID_Selected, and the outer catch
                    // then ends the call before any Progress reminder is sent.
                    if ((Notification_Type_In == "Progress") && (CoreRun.Get<bool>("Notification_Progress")))
                    {
                        if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("SyncNotification Resync add Progress", false); }
                        if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("SyncNotification Resync add Progress to notification list", false); }

                        // Same scheduling as the Motivation branch, with the type's own stored hour
                        // and the same future-only rule. Each reminder tells how long the selected
                        // attempt will have been smoke free at its time.
                        table_try_list Try_Selected = CoreDB.Query<table_try_list>("select * from try_list where Try_ID=?", CoreRun.Get<int>("Try_ID_Selected")).First();

                        foreach (DateTime Each_DateTime in CoreClock.EachInterval(CoreNotification_Interval_In.Interval_Run, CoreNotification_Interval_In.Interval_Start_DateTime, CoreNotification_Interval_In.Interval_End_DateTime, CoreClockFormat.Date_Config_EN_TS))
                        {
                            if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("SyncNotification Resync add Progress to notification list " + Each_DateTime.ToString(), false); }

                            // The offset comes from Notification_Hour_Progress.
                            DateTime check = Each_DateTime.AddSeconds(Add_Hour_Seconds);
                            if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("SyncNotification Resync add Progress notification in " + check.ToString(), false); }

                            // Same future-only rule as the Motivation branch. The text counts the
                            // time from the attempt's Try_Started_DateTime to the reminder time
                            // converted to UTC, rounded to whole seconds, and formatted by
                            // BackCalculator.Range_Difference. For example, a reminder 3 days
                            // after the start gives 259200 seconds.
                            if (check > CoreClock.DateTimeNow(CoreClockFormat.Date_Config_EN_TS))
                            {
                                if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("SyncNotification Resync can add Progress notification in " + check.ToString(), false); }

                                CoreNotification.Send(new NotificationWSM
                                {
                                    Channel_ID = CorePushConfig.Notification_ID_Global,
                                    Title = Translator.Instance["App_Name"],
                                    Message = Translator.Instance["Smokefree"] + " " + BackCalculator.Range_Difference(Math.Round((check.ToUniversalTime() - Try_Selected.Try_Started_DateTime).TotalSeconds)),
                                    Vibrate = CoreRun.Get<bool>("Notification_Vibrate"),
                                    Notify_DateTime_Local = check,
                                    Notification_Type = Notification_Type_In,
                                    Notification_Interval = CoreNotification_Interval_In.Interval_In
                                });
                            } else
                            {
                                if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("SyncNotification Resync not add Progress notification in " + check.ToString(), false); }
                            }

                        }
                    }

                } catch (Exception Ex)
                {
                    // An exception stops the loop part-way. Reminders already passed to
                    // CoreNotification.Send before the failure are not withdrawn.
                    CoreExceptionHandler.SentryException(Ex);
                }
                        
		    }

        }
    }
}
