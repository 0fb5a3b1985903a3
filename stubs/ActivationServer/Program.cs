// Stand-in for the vendor's activation server, not the real one: it listens on
// http://localhost:8080/activate (Resources.strActivationUrl) and refuses every serial.
// It never answers "true", so no copy is activated through it.
using System.Net;
using System.Text;
using System.Web;

HttpListener listener = new HttpListener();
listener.Prefixes.Add( "http://localhost:8080/activate/" );
listener.Start();
Console.WriteLine( "Activation server stand-in listening on http://localhost:8080/activate" );

while ( true )
{
    HttpListenerContext context = listener.GetContext();
    var form = HttpUtility.ParseQueryString( new StreamReader( context.Request.InputStream ).ReadToEnd() );
    string answer = string.IsNullOrEmpty( form["serial"] )
        ? "Please enter your serial number."
        : "The serial number " + form["serial"] + " is not valid for the computer " + form["address"] + ".";
    byte[] body = Encoding.UTF8.GetBytes( answer );
    context.Response.OutputStream.Write( body, 0, body.Length );
    context.Response.Close();
}
