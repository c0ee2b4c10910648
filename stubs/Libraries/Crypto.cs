// Stand-in for OpenNETCF.Security.Cryptography.HMACSHA1: hands on to the framework's HMACSHA1.
namespace OpenNETCF.Security.Cryptography
{
    public class HMACSHA1 : System.Security.Cryptography.HMACSHA1
    {
    }
}
