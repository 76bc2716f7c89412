// Stand-in PELVANIX device: console host for StandInDevice (see StandInDevice.cs).
// Usage: mono PelvanixDevice.exe [--address 127.0.0.2] [--model PELVANIX-4212] [--state ONLINE]
//        [--never-confirm-save] [--save-delay 1000]
using System;
using System.Threading;

namespace PelvanixDevice
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            StandInDevice device = new StandInDevice();
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--address": device.Address = value; i++; break;
                    case "--model": device.Model = value; i++; break;
                    case "--state": device.State = value; i++; break;
                    case "--save-delay": device.SaveDelay = int.Parse(value); i++; break;
                    case "--never-confirm-save": device.NeverConfirmSave = true; break;
                    default:
                        Console.Error.WriteLine("usage: PelvanixDevice.exe [--address 127.0.0.2] [--model PELVANIX-4212] " +
                                                "[--state ONLINE|OFFLINE|UPDATE] [--never-confirm-save] [--save-delay ms]");
                        return 2;
                }
            }

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            // Enter stops it; with no console input (end of input) only Ctrl+C or a kill does.
            Thread input = new Thread(() => { if (Console.ReadLine() != null) stop.Set(); });
            input.IsBackground = true;

            device.Start();
            Console.WriteLine("Press Enter or Ctrl+C to stop.");
            input.Start();
            stop.WaitOne();
            device.Stop();
            return 0;
        }
    }
}
