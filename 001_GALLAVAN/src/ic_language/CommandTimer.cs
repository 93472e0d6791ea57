using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace GALLAVAN.ic_language
{
    /// <summary>
    /// Runs a command every interval on the main thread between Start and Stop.
    /// </summary>
    public class CommandTimer
    {
        private readonly TimeSpan Interval;
        private readonly ICommand Tick_Command;
        // Each Start gets its own number, so a timer left from an earlier Start ends itself.
        private int Run_Number;

        public CommandTimer(TimeSpan Interval_In, ICommand Tick_Command_In)
        {
            Interval = Interval_In;
            Tick_Command = Tick_Command_In;
        }

        public void Start()
        {
            int run = ++Run_Number;
            Device.StartTimer(Interval, () =>
            {
                if (run != Run_Number) return false;
                Tick_Command.Execute(null);
                return true;
            });
        }

        public void Stop()
        {
            Run_Number++;
        }
    }
}
