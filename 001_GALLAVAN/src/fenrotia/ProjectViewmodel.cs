/*
 * Lazily creates one shared viewmodelCoreRun_Storage_Project on the first read of
 * CoreRun_Storage_Project_Instance and returns that same object on every later read; the property
 * has no setter, so callers cannot replace it.
 */
using CoreWSM.viewmodel;








namespace GALLAVAN.fenrotia
{
    public class ProjectViewmodel
    {
        /***********************SINGELTON*********************/

        private static viewmodelCoreRun_Storage_Project coreRun_Storage_Project_Instance;
        public static viewmodelCoreRun_Storage_Project CoreRun_Storage_Project_Instance
        {
            get
            {
                if (coreRun_Storage_Project_Instance == null)
                {
                    coreRun_Storage_Project_Instance = new viewmodelCoreRun_Storage_Project();
                }  
                return coreRun_Storage_Project_Instance;
            } 
        }
    }
}
