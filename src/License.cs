using System.IO;

namespace InnoLock
{
    class License
    {
        // Records that this copy is activated for the address
        public static void Upgrade( string address )
        {
            Directory.CreateDirectory( Global.AppDataPath );
            File.WriteAllText( Path.Combine( Global.AppDataPath, "license.dat" ), address );
        }
    }
}
