// Stand-in for the InnoLock USB launcher ("InnoLock USB Standalone.exe"), another program of the
// product that is not in this source. USB.LockUsbKey copies it onto the drive as Autorun.exe.
class Program
{
    static void Main()
    {
        System.Console.WriteLine( "Stand-in for the InnoLock USB launcher: it opens no locked drive." );
    }
}
