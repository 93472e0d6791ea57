/*
 * Keeps one shared instance of each page model, built on first read of its static property and
 * reused after that. Every property follows the same pattern: an unlocked null test, then a lock
 * on that model's own lock object, then a second null test before constructing. Other code, such
 * as Pagemodel_Image_Change, reaches other page models through these properties. Reset_All
 * disposes and forgets every model except Pagemodel_Global, so the next property read builds a
 * fresh one.
 */
using Xamarin.Forms;

using CoreWSM.debug;
using CoreWSM.base_model;
using CoreWSM.helper;
using CoreWSM;

using GALLAVAN;

using Forms9Patch;
using Xamarin.Essentials;
using GALLAVAN.ic_layer;

namespace GALLAVAN.ic_pagemodel
{
    public class Pagemodel_Holder {
        /// <summary>
        /// Each model has its own lock object, so constructing one model never waits on another
        /// model's construction.
        /// </summary>
        private static readonly object Pagemodel_Global_Instance_Lock = new object();
        private static Pagemodel_Global pagemodel_Global_Instance = null;
        /// <summary>
        /// The first test skips the lock once the instance exists. The second test inside the lock
        /// makes sure that two threads racing on the first read create only one object, and the
        /// thread that loses the race returns the winner's instance. Reset_All never clears this
        /// field, so the global model lives as long as the process.
        /// </summary>
        public static Pagemodel_Global Pagemodel_Global_Instance {
            get {
                if (pagemodel_Global_Instance == null) {
                    lock(Pagemodel_Global_Instance_Lock) {
                        if (pagemodel_Global_Instance == null) {
                            pagemodel_Global_Instance = new Pagemodel_Global();
                        }
                        // This returns inside the lock, so the caller gets the stored instance
                        // whether this thread created it or another thread did.
                        return pagemodel_Global_Instance;
                    }
                }
                else {
                    return pagemodel_Global_Instance;
                }
            }
        }

        private static readonly object Pagemodel_First_Start_Instance_Lock = new object();
        private static Pagemodel_First_Start pagemodel_First_Start_Instance = null;
        /// <summary>
        /// The double-checked creation works as it does for the global model, and Reset_All clears
        /// this field.
        /// </summary>
        public static Pagemodel_First_Start Pagemodel_First_Start_Instance {
            get {
                if (pagemodel_First_Start_Instance == null) {
                    lock (Pagemodel_First_Start_Instance_Lock) {
                        if (pagemodel_First_Start_Instance == null) {
                            pagemodel_First_Start_Instance = new Pagemodel_First_Start();
                        }
                        return pagemodel_First_Start_Instance;
                    }
                }
                else {
                    return pagemodel_First_Start_Instance;
                }
            }
        }

        private static readonly object Pagemodel_Image_Change_Instance_Lock = new object();
        private static Pagemodel_Image_Change pagemodel_Image_Change_Instance = null;
        /// <summary>
        /// Pagemodel_Image_Change reads the person model through this holder, and the person screen
        /// is expected to set this instance's Page_For_Picture and Picture_For_Area.
        /// </summary>
        public static Pagemodel_Image_Change Pagemodel_Image_Change_Instance {
            get {
                if (pagemodel_Image_Change_Instance == null) {
                    lock (Pagemodel_Image_Change_Instance_Lock) {
                        if (pagemodel_Image_Change_Instance == null) {
                            pagemodel_Image_Change_Instance = new Pagemodel_Image_Change();
                        }
                        return pagemodel_Image_Change_Instance;
                    }
                }
                else {
                    return pagemodel_Image_Change_Instance;
                }
            }
        }

        private static readonly object Pagemodel_Main_Instance_Lock = new object();
        private static Pagemodel_Main pagemodel_Main_Instance = null;
        /// <summary>
        /// Reset_All disposes this model last, after all the other models.
        /// </summary>
        public static Pagemodel_Main Pagemodel_Main_Instance {
            get {
                if (pagemodel_Main_Instance == null) {
                    lock (Pagemodel_Main_Instance_Lock) {
                        if (pagemodel_Main_Instance == null) {
                            pagemodel_Main_Instance = new Pagemodel_Main();
                        }
                        return pagemodel_Main_Instance;
                    }
                }
                else {
                    return pagemodel_Main_Instance;
                }
            }
        }

        private static readonly object Pagemodel_Diary_Instance_Lock = new object();
        private static Pagemodel_Diary pagemodel_Diary_Instance = null;
        /// <summary>
        /// Another lazily created model; reading it after Reset_All gives a new object, not the
        /// disposed one.
        /// </summary>
        public static Pagemodel_Diary Pagemodel_Diary_Instance {
            get {
                if (pagemodel_Diary_Instance == null) {
                    lock (Pagemodel_Diary_Instance_Lock) {
                        if (pagemodel_Diary_Instance == null) {
                            pagemodel_Diary_Instance = new Pagemodel_Diary();
                        }
                        return pagemodel_Diary_Instance;
                    }
                }
                else {
                    return pagemodel_Diary_Instance;
                }
            }
        }

        private static readonly object Pagemodel_Diary_Entry_Instance_Lock = new object();
        private static Pagemodel_Diary_Entry pagemodel_Diary_Entry_Instance = null;
        /// <summary>
        /// The creation is the same as for the models above; it is cleared and disposed by
        /// Reset_All.
        /// </summary>
        public static Pagemodel_Diary_Entry Pagemodel_Diary_Entry_Instance {
            get {
                if (pagemodel_Diary_Entry_Instance == null) {
                    lock (Pagemodel_Diary_Entry_Instance_Lock) {
                        if (pagemodel_Diary_Entry_Instance == null) {
                            pagemodel_Diary_Entry_Instance = new Pagemodel_Diary_Entry();
                        }
                        return pagemodel_Diary_Entry_Instance;
                    }
                }
                else {
                    return pagemodel_Diary_Entry_Instance;
                }
            }
        }

        private static readonly object Pagemodel_Diary_Calendar_Instance_Lock = new object();
        private static Pagemodel_Diary_Calendar pagemodel_Diary_Calendar_Instance = null;
        /// <summary>
        /// The creation is the same as for the models above; it is cleared and disposed by
        /// Reset_All.
        /// </summary>
        public static Pagemodel_Diary_Calendar Pagemodel_Diary_Calendar_Instance {
            get {
                if (pagemodel_Diary_Calendar_Instance == null) {
                    lock (Pagemodel_Diary_Calendar_Instance_Lock) {
                        if (pagemodel_Diary_Calendar_Instance == null) {
                            pagemodel_Diary_Calendar_Instance = new Pagemodel_Diary_Calendar();
                        }
                        return pagemodel_Diary_Calendar_Instance;
                    }
                }
                else {
                    return pagemodel_Diary_Calendar_Instance;
                }
            }
        }

        private static readonly object Pagemodel_Person_Instance_Lock = new object();
        private static Pagemodel_Person pagemodel_Person_Instance = null;
        /// <summary>
        /// Pagemodel_Image_Change.Update_Viewmodel reads this property, so if no person model
        /// exists yet, that read constructs one.
        /// </summary>
        public static Pagemodel_Person Pagemodel_Person_Instance {
            get {
                if (pagemodel_Person_Instance == null) {
                    lock (Pagemodel_Person_Instance_Lock) {
                        if (pagemodel_Person_Instance == null) {
                            pagemodel_Person_Instance = new Pagemodel_Person();
                        }
                        return pagemodel_Person_Instance;
                    }
                }
                else {
                    return pagemodel_Person_Instance;
                }
            }
        }

        private static readonly object Pagemodel_Tips_Instance_Lock = new object();
        private static Pagemodel_Tips pagemodel_Tips_Instance = null;
        /// <summary>
        /// The creation is the same as for the models above; it is cleared and disposed by
        /// Reset_All.
        /// </summary>
        public static Pagemodel_Tips Pagemodel_Tips_Instance {
            get {
                if (pagemodel_Tips_Instance == null) {
                    lock (Pagemodel_Tips_Instance_Lock) {
                        if (pagemodel_Tips_Instance == null) {
                            pagemodel_Tips_Instance = new Pagemodel_Tips();
                        }
                        return pagemodel_Tips_Instance;
                    }
                }
                else {
                    return pagemodel_Tips_Instance;
                }
            }
        }

        private static readonly object Pagemodel_Try_Instance_Lock = new object();
        private static Pagemodel_Try pagemodel_Try_Instance = null;
        /// <summary>
        /// The creation is the same as for the models above; it is cleared and disposed by
        /// Reset_All.
        /// </summary>
        public static Pagemodel_Try Pagemodel_Try_Instance {
            get {
                if (pagemodel_Try_Instance == null) {
                    lock (Pagemodel_Try_Instance_Lock) {
                        if (pagemodel_Try_Instance == null) {
                            pagemodel_Try_Instance = new Pagemodel_Try();
                        }
                        return pagemodel_Try_Instance;
                    }
                }
                else {
                    return pagemodel_Try_Instance;
                }
            }
        }

        /// <summary>
        /// Disposes and nulls eight of the nine cached models, and leaves Pagemodel_Global in
        /// place. The null tests mean a model that was never read is skipped, so calling this twice
        /// in a row does nothing the second time. This method does not take the per-model locks.
        /// </summary>
        public static void Reset_All() {
            if (pagemodel_First_Start_Instance != null) {
                pagemodel_First_Start_Instance.Dispose();
                // Clearing the field after Dispose matters: without it, the getter would keep
                // returning the disposed object, not a new one.
                pagemodel_First_Start_Instance = null;
            }
            if (pagemodel_Image_Change_Instance != null) {
                pagemodel_Image_Change_Instance.Dispose();
                pagemodel_Image_Change_Instance = null;
            }
            if (pagemodel_Diary_Instance != null) {
                pagemodel_Diary_Instance.Dispose();
                pagemodel_Diary_Instance = null;
            }
            if (pagemodel_Diary_Entry_Instance != null) {
                pagemodel_Diary_Entry_Instance.Dispose();
                pagemodel_Diary_Entry_Instance = null;
            }
            if (pagemodel_Diary_Calendar_Instance != null) {
                pagemodel_Diary_Calendar_Instance.Dispose();
                pagemodel_Diary_Calendar_Instance = null;
            }
            if (pagemodel_Person_Instance != null) {
                pagemodel_Person_Instance.Dispose();
                pagemodel_Person_Instance = null;
            }
            if (pagemodel_Tips_Instance != null) {
                pagemodel_Tips_Instance.Dispose();
                pagemodel_Tips_Instance = null;
            }
            if (pagemodel_Try_Instance != null) {
                pagemodel_Try_Instance.Dispose();
                pagemodel_Try_Instance = null;
            }
            // The main model is handled after every other page model.
            if (pagemodel_Main_Instance != null) {
                pagemodel_Main_Instance.Dispose();
                pagemodel_Main_Instance = null;
            }
        }
    }
}
