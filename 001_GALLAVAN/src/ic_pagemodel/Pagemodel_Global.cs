/*
 * Holds the app-wide lists of active people, attempts, diary entries and diary statistics, plus
 * the attempt currently in use. Each refresh queries the database, builds a fresh collection and
 * swaps it in on the main thread. All but the statistics refresh block on a ManualResetEvent until
 * the swap has run. Replacing the attempt list picks Try_Now, and setting Try_Now saves its ID and
 * reloads the diary list, so an attempt refresh cascades into a diary refresh. Failures go to
 * CoreExceptionHandler, and every refresh still returns true.
 */
using System;
using System.Linq;
using CoreWSM;
using CoreWSM.debug;
using GALLAVAN.ic_db;
using GALLAVAN.ic_viewmodel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Threading;
using Xamarin;
using Xamarin.Forms;

namespace GALLAVAN.ic_pagemodel
{
  public class Pagemodel_Global : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    private void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    private ObservableCollection<viewmodelPerson_List_Row> person_List_OC = new ObservableCollection<viewmodelPerson_List_Row>();
    internal ObservableCollection<viewmodelPerson_List_Row> Person_List_OC
    {
      get { return person_List_OC; }
      set 
      { 
        person_List_OC = value; 
        OnPropertyChanged("Person_List_OC");
      }
    }
    /// <summary>
    /// Contains no await, so it runs to completion on the calling thread and the returned task is
    /// already finished; only the assignment moves to the main thread.
    /// </summary>
    public async Task<bool> Refresh_Person_List()
    {
      try
      {
          ObservableCollection<viewmodelPerson_List_Row> Person_List_OC_Temp = new ObservableCollection<viewmodelPerson_List_Row>();
          foreach (table_person_list row in CoreDB.Query<table_person_list>("select * from person_list where Person_Status_For_Server=? order by Person_Name ASC","Active"))
          {
            CoreLog.debug("App Refresh_Person_List "+row.Person_ID.ToString());
            Person_List_OC_Temp.Add(new viewmodelPerson_List_Row(row));
          }
          using ManualResetEvent mre = new ManualResetEvent(false);
          // The wait also keeps the ManualResetEvent alive until the main thread has set it, since
          // the using declaration disposes it when the try block ends.
          Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(
          async () =>
              {
                Person_List_OC = Person_List_OC_Temp;
                mre.Set();
          });
          mre.WaitOne();
      }
      catch(Exception ex)
      {
          CoreExceptionHandler.SentryException(ex);
      }
      return true;
    }



    private ObservableCollection<viewmodelDiary_List_Row> diary_List_OC = new ObservableCollection<viewmodelDiary_List_Row>();
    internal ObservableCollection<viewmodelDiary_List_Row> Diary_List_OC
    {
      get { return diary_List_OC; }
      set 
      { 
        diary_List_OC = value; 
        OnPropertyChanged("Diary_List_OC");
      }
    }
    public async Task<bool> Refresh_Diary_List()
    {
      try
      {
          ObservableCollection<viewmodelDiary_List_Row> Diary_List_OC_Temp = new ObservableCollection<viewmodelDiary_List_Row>();

          // Without a current attempt the query is skipped and the diary list is replaced with an
          // empty collection.
          if(Try_Now != null)
          {
            foreach (table_diary_list row in CoreDB.Query<table_diary_list>("select * from diary_list where Try_ID=? and Diary_Status_For_Server=? order by Diary_Insert_DateTime DESC", Try_Now.Try_ID, "Active"))
            {
              CoreLog.debug("App Refresh_Diary_List "+row.Diary_ID.ToString());
              Diary_List_OC_Temp.Add(new viewmodelDiary_List_Row(row));
            }
          }
          using ManualResetEvent mre = new ManualResetEvent(false);
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(
                () =>
                    {
                        Diary_List_OC = Diary_List_OC_Temp;
                        mre.Set();
                    });
            mre.WaitOne();
      }
      catch(Exception ex)
      {
          CoreExceptionHandler.SentryException(ex);
      }
      return true;
    }

    private ObservableCollection<viewmodelDiary_Stat_List_Row> diary_Stat_List_OC = new ObservableCollection<viewmodelDiary_Stat_List_Row>();
    internal ObservableCollection<viewmodelDiary_Stat_List_Row> Diary_Stat_List_OC
    {
      get { return diary_Stat_List_OC; }
      set 
      { 
        diary_Stat_List_OC = value; 
        OnPropertyChanged("Diary_Stat_List_OC");
      }
    }
    public async Task<bool> Refresh_Diary_Stat_List()
    {
      try
      {
          ObservableCollection<viewmodelDiary_Stat_List_Row> Diary_Stat_List_OC_Temp = new ObservableCollection<viewmodelDiary_Stat_List_Row>();
          if(Try_Now != null)
          {
            // Rows with the highest trigger count come first, and ties go to the most recent last
            // trigger time.
            foreach (table_diary_stat_list row in CoreDB.Query<table_diary_stat_list>("select * from diary_stat_list where Try_ID=? and Diary_Stat_Status_For_Server=? order by Diary_Stat_Trigger_Count DESC, Diary_Stat_Last_DateTime DESC", Try_Now.Try_ID, "Active"))
            {
              CoreLog.debug("App Diary_Stat_List "+row.Diary_Stat_ID.ToString());
              Diary_Stat_List_OC_Temp.Add(new viewmodelDiary_Stat_List_Row(row));
            }
          }

        // Unlike the other refreshes, this one does not wait for the swap, so the method can
        // return before Diary_Stat_List_OC changes.
        Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(
            () =>
            {
                Diary_Stat_List_OC = Diary_Stat_List_OC_Temp;
            }
        );

      }
      catch(Exception ex)
      {
          CoreExceptionHandler.SentryException(ex);
      }
      return true;
    }


    private ObservableCollection<viewmodelTry_List_Row> try_List_OC = new ObservableCollection<viewmodelTry_List_Row>();
    internal ObservableCollection<viewmodelTry_List_Row> Try_List_OC
    {
        get { return try_List_OC; }
        set
        {
            try_List_OC = value;
            OnPropertyChanged("Try_List_OC");
            
            CoreLog.debug("Pagemodel_Global change Try_List_OC");
            // A stored Try_ID_Selected found in the new list wins; otherwise the remembered
            // attempt is used if still present; otherwise the first row. For example, with
            // remembered ID 3, a selected ID 5 that is present gives 5; if 5 is absent the result
            // is 3; if neither is present the first row is used.
            if (value.Count > 0)
            {
                CoreLog.debug("Pagemodel_Global Try_List_OC over 0");
                viewmodelTry_List_Row Try_Now_Maybe = null;
                if (Try_Now_Store != null)
                {
                    Try_Now_Maybe = value.FirstOrDefault(x => x.Try_ID == Try_Now_Store.Try_ID);
                }
                if (CoreRun.Get<int>("Try_ID_Selected") > 0)
                {
                    CoreLog.debug("Pagemodel_Global Try_List_OC has Try_ID_Selected " + CoreRun.Get<int>("Try_ID_Selected"));
                    viewmodelTry_List_Row tryRow = value.FirstOrDefault(x => x.Try_ID == CoreRun.Get<int>("Try_ID_Selected"));
                    if (tryRow != null)
                    {
                        Try_Now_Maybe = tryRow;
                    }
                }
                if (Try_Now_Maybe == null)
                {
                    CoreLog.debug("Pagemodel_Global Try_List_OC first position");
                    Try_Now_Maybe = value[0];
                }
                if (Try_Now_Maybe != null)
                {
                    Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(
                        () =>
                        {
                            Try_Now = Try_Now_Maybe;
                        }
                    );
                }
            }
            else
            {   
               // An empty list clears Try_Now, which through its setter also empties the diary
               // list.
               Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(
                   () =>
                   {
                      Try_Now = null;
                   }
               );
            }
        }
    }
    public async Task<bool> Refresh_Try_List()
    {
      try
      {

          ObservableCollection<viewmodelTry_List_Row> Try_List_OC_Temp = new ObservableCollection<viewmodelTry_List_Row>();
          // Only active attempts are loaded, ordered by Person_ID then Try_Status, so the fallback
          // first row is an attempt of the lowest Person_ID.
          foreach (table_try_list row in CoreDB.Query<table_try_list>("select * from try_list where Try_Status_For_Server=? order by Person_ID ASC, Try_Status ASC", "Active"))
          {
            CoreLog.debug("App Refresh_Try_List "+row.Try_ID.ToString());
            Try_List_OC_Temp.Add(new viewmodelTry_List_Row(row));
          }
                    using ManualResetEvent mre = new ManualResetEvent(false);
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(
                () =>
                    {
                        Try_List_OC = Try_List_OC_Temp;
                        mre.Set();
                    });
            mre.WaitOne();
      }
      catch(Exception ex)
      {
          CoreExceptionHandler.SentryException(ex);
      }
      return true;
    }

    /// <summary>
    /// The last non-null attempt. It survives Try_Now being set to null, so a later list rebuild
    /// can select it again.
    /// </summary>
    private viewmodelTry_List_Row Try_Now_Store;
    private viewmodelTry_List_Row try_Now;
    internal viewmodelTry_List_Row Try_Now
    {
        get { return try_Now; }
        set
        {
            CoreLog.debug("Pagemodel_Global change Try_Now");
            try_Now = value;
            
            // A null value clears only the current attempt and its diary list; the stored
            // selection and the remembered attempt are kept.
            if (value != null)
            {
                Try_Now_Store = value;
                // Saving the ID keeps the stored selection in step with Try_Now, so the next
                // attempt-list rebuild selects this attempt again.
                CoreRun.Save<int>("Try_ID_Selected", value.Try_ID);
            }

            // Not awaited; the diary list reloads for the new attempt, or empties without one,
            // while this setter carries on.
            Refresh_Diary_List();

            OnPropertyChanged("Try_Now");
        }
    }
  }
}
