using System;
using CoreWSM;

namespace GALLAVAN.Tests
{
    /// <summary>For rule tests in this process: the app's configuration on a data folder of its own.</summary>
    public static class InProcess
    {
        static InProcess()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Device.Temp_Folder());
            GALLAVAN.fenrotia.Config.OverwriteMaster(CoreDevice.Android);
        }

        public static void Init() { }
    }
}
