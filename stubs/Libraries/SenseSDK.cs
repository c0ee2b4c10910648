// Stand-in for StedySoft.SenseSDK, the finger-friendly list control of Windows Mobile:
// a plain WinForms list written from this program's calls. It draws its items, scrolls by
// drag or wheel, opens a SensePanelMoreItem's Children on a click and goes back by ShowParent.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using StedySoft.SenseSDK.DrawingCE;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;

namespace StedySoft.SenseSDK
{
    public class SenseListControl : Control
    {
        public interface ISenseListItem
        {
            int Height { get; }
            void Paint(Graphics g, Rectangle bounds, Font font);
        }

        public delegate void ShowItemChildrenHandler(ISenseListItem Sender);
        public delegate void HideItemChildrenHandler(ISenseListItem Sender);
        public delegate void BeforeShowItemChildrenHandler(ISenseListItem Sender, ref bool Cancel);

        public event ShowItemChildrenHandler OnShowItemChildren;
        public event HideItemChildrenHandler OnHideItemChildren;
        public event BeforeShowItemChildrenHandler OnBeforeShowItemChildren;

        private List<ISenseListItem> items = new List<ISenseListItem>();
        private Stack<SensePanelMoreItem> parents = new Stack<SensePanelMoreItem>();
        private int offset;
        private int downY = -1;
        private int lastY;
        private bool dragged;
        private bool updating;

        public SenseListControl()
        {
            DoubleBuffered = true;
        }

        public ISenseListItem FocusedItem { get; set; }
        public bool IsSecondaryScrollType { get; set; }
        public int MinimumMovement { get; set; }
        public bool ShowScrollIndicator { get; set; }
        public float Springback { get; set; }
        public int ThreadSleep { get; set; }
        public int TopIndex { get; set; }
        public float Velocity { get; set; }

        private List<ISenseListItem> Shown
        {
            get { return parents.Count == 0 ? items : parents.Peek().Children; }
        }

        private int ContentHeight
        {
            get
            {
                int height = 0;
                foreach (ISenseListItem item in Shown)
                    height += item.Height;
                return height;
            }
        }

        public void AddItem(ISenseListItem item)
        {
            items.Add(item);
            Invalidate();
        }

        public void Clear()
        {
            items.Clear();
            parents.Clear();
            offset = 0;
            Invalidate();
        }

        public void BeginUpdate()
        {
            updating = true;
        }

        public void EndUpdate()
        {
            updating = false;
            Invalidate();
        }

        public void ShowParent()
        {
            if (parents.Count == 0)
                return;
            SensePanelMoreItem item = parents.Pop();
            offset = 0;
            Invalidate();
            if (OnHideItemChildren != null)
                OnHideItemChildren(item);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (updating)
                return;
            e.Graphics.Clear(SenseColors.List_Background);
            int y = -offset;
            foreach (ISenseListItem item in Shown)
            {
                if (y + item.Height > 0 && y < Height)
                    item.Paint(e.Graphics, new Rectangle(0, y, Width, item.Height), Font);
                y += item.Height;
            }
            int content = ContentHeight;
            if (ShowScrollIndicator && content > Height)
                e.Graphics.FillRectangle(Brushes.Gray, Width - 4, offset * Height / content, 4, Height * Height / content);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            downY = lastY = e.Y;
            dragged = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (downY < 0)
                return;
            if (Math.Abs(e.Y - downY) >= MinimumMovement)
                dragged = true;
            if (dragged)
                ScrollBy(lastY - e.Y);
            lastY = e.Y;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            ScrollBy(-e.Delta / 2);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            bool click = downY >= 0 && !dragged;
            downY = -1;
            if (!click)
                return;
            int y = -offset;
            foreach (ISenseListItem item in Shown)
            {
                if (e.Y >= y && e.Y < y + item.Height)
                {
                    Activate(item);
                    return;
                }
                y += item.Height;
            }
        }

        private void ScrollBy(int pixels)
        {
            offset = Math.Max(0, Math.Min(offset + pixels, ContentHeight - Height));
            Invalidate();
        }

        private void Activate(ISenseListItem item)
        {
            SensePanelMoreItem more = item as SensePanelMoreItem;
            if (more != null)
            {
                bool cancel = false;
                if (OnBeforeShowItemChildren != null)
                    OnBeforeShowItemChildren(more, ref cancel);
                if (cancel)
                    return;
                parents.Push(more);
                offset = 0;
                Invalidate();
                if (OnShowItemChildren != null)
                    OnShowItemChildren(more);
            }
            else if (item is SensePanelItem)
            {
                ((SensePanelItem)item).list = this;
                ((SensePanelItem)item).RaiseClick();
            }
        }
    }

    public class SensePanelItem : SenseListControl.ISenseListItem
    {
        public delegate void ClickEventHandler(object Sender);
        public event ClickEventHandler OnClick;
        internal Control list;
        private Image thumbnail;

        public SensePanelItem()
        {
            Height = 80;
        }

        public string Name { get; set; }
        public object Tag { get; set; }
        public Image Thumbnail
        {
            get { return thumbnail; }
            set
            {
                thumbnail = value;
                if (list != null)
                    list.Invalidate();
            }
        }
        public string PrimaryText { get; set; }
        public string SecondaryText { get; set; }
        public SenseFont.PanelTextLineHeight PrimaryTextLineHeight { get; set; }
        public SenseFont.PanelTextAlignment PrimaryTextAlignment { get; set; }
        public SenseFont.PanelTextAlignment SecondaryTextAlignment { get; set; }
        public bool ButtonAnimation { get; set; }
        public int Height { get; set; }

        internal void RaiseClick()
        {
            if (OnClick != null)
                OnClick(this);
        }

        public virtual void Paint(Graphics g, Rectangle bounds, Font font)
        {
            int left = bounds.Left + 6;
            if (Thumbnail != null)
            {
                int side = Math.Min(Thumbnail.Height, bounds.Height - 8);
                int width = Thumbnail.Width * side / Math.Max(1, Thumbnail.Height);
                g.DrawImage(Thumbnail, new Rectangle(left, bounds.Top + (bounds.Height - side) / 2, width, side));
                left += width + 6;
            }
            RectangleF text = new RectangleF(left, bounds.Top + 4, bounds.Right - left - 24, bounds.Height - 8);
            using (Font bold = new Font(font, FontStyle.Bold))
            {
                SizeF primary = g.MeasureString(PrimaryText ?? "", bold, (int)text.Width);
                g.DrawString(PrimaryText ?? "", bold, Brushes.Black, text);
                text.Y += primary.Height;
                text.Height -= primary.Height;
            }
            if (SecondaryText != null)
                g.DrawString(SecondaryText, font, Brushes.DimGray, text);
            g.DrawLine(Pens.LightGray, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
        }
    }

    public class SensePanelMoreItem : SensePanelItem
    {
        private List<SenseListControl.ISenseListItem> children = new List<SenseListControl.ISenseListItem>();

        public bool ProcessEntireButton { get; set; }

        public List<SenseListControl.ISenseListItem> Children
        {
            get { return children; }
        }

        public override void Paint(Graphics g, Rectangle bounds, Font font)
        {
            base.Paint(g, bounds, font);
            g.DrawString(">", font, Brushes.Gray, bounds.Right - 18, bounds.Top + bounds.Height / 2 - font.Height / 2);
        }
    }

    public class SensePanelDividerItem : SenseListControl.ISenseListItem
    {
        private string text;

        public SensePanelDividerItem(string name, string text)
        {
            this.text = text;
        }

        public int Height
        {
            get { return 30; }
        }

        public void Paint(Graphics g, Rectangle bounds, Font font)
        {
            g.FillRectangle(Brushes.Gainsboro, bounds);
            g.DrawString(text, font, Brushes.Black, bounds.Left + 6, bounds.Top + (bounds.Height - font.Height) / 2);
        }
    }
}

namespace StedySoft.SenseSDK.DrawingCE
{
    public static class SenseColors
    {
        public static Color List_Background = Color.White;
    }
}

namespace StedySoft.SenseSDK.DrawingCE.SenseAPIs
{
    public static class SenseFont
    {
        public enum PanelTextLineHeight { Medium, ForceItemHeight }
        public enum PanelTextAlignment { Center }
    }
}
