using System;
using System.IO;

namespace InnoLock
{
    class Global
    {
        // The program's data folder, without a trailing separator
        public static readonly string AppDataPath = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ), "InnoLock" );
    }
}
