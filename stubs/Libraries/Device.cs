// Plain stand-ins for the phone: OpenNETCF's notification LED, the soft keyboard
// (Microsoft.WindowsCE.Forms.InputPanel) and the Windows CE imaging API (Microsoft.Drawing).
// The device is not rebuilt; these let the program's code run on a desktop.
using System;
using System.ComponentModel;
using System.Drawing;

namespace OpenNETCF.WindowsCE.Notification
{
    public class Led
    {
        public enum LedState { Off, On }

        // No LED on a desktop: the state is accepted and nothing lights up.
        public void SetLedStatus(int led, LedState state)
        {
        }
    }
}

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        private bool enabled;

        public InputPanel(IContainer container)
        {
            container.Add(this);
        }

        public event EventHandler EnabledChanged;

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                if (EnabledChanged != null)
                    EnabledChanged(this, EventArgs.Empty);
            }
        }

        // A desktop has a real keyboard: the soft keyboard takes no room.
        public Rectangle Bounds
        {
            get { return Rectangle.Empty; }
        }
    }
}

namespace Microsoft.Drawing
{
    public interface IImage
    {
    }

    public enum BufferDisposalFlag
    {
        BufferDisposalFlagDefault
    }

    public class ImagingFactory
    {
        private class BufferImage : IImage
        {
            public byte[] Buffer;
        }

        public static ImagingFactory GetImaging()
        {
            return new ImagingFactory();
        }

        public uint CreateImageFromBuffer(byte[] buffer, uint size, BufferDisposalFlag disposalFlag, out IImage image)
        {
            BufferImage copy = new BufferImage();
            copy.Buffer = new byte[size];
            Array.Copy(buffer, copy.Buffer, size);
            image = copy;
            return 0;
        }
    }
}
