// Stand-in for MichyPrima.ManilaDotNetSDK.ManilaButton: a plain button.
namespace MichyPrima.ManilaDotNetSDK
{
    public class ManilaButton : System.Windows.Forms.Button
    {
    }
}
