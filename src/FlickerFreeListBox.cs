using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;
using System.Windows.Automation;

namespace MigemizeWindows
{
    class FlickerFreeListBox : ListBox
    {
        public FlickerFreeListBox()
        {
            this.SetStyle(

                ControlStyles.UserPaint  // 描画はユーザーが行う。
                | ControlStyles.ResizeRedraw  // サイズ変更時に再描画
                | ControlStyles.OptimizedDoubleBuffer,

                true
            );

            DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)      // 項目を個別に描画する必然性は無い。
        {
            base.OnDrawItem(e);
        }
        protected override void OnPaint(PaintEventArgs e)            // 項目の描画に先だって背景を一括描画
        {
            Region iRegion = new Region(e.ClipRectangle);

            e.Graphics.FillRegion(new SolidBrush(this.BackColor), iRegion);
            if (Items.Count > 0)
            {
                for (int i = 0; i < Items.Count; ++i)
                {
                    System.Drawing.Rectangle irect = GetItemRectangle(i);

                    if (e.ClipRectangle.IntersectsWith(irect))
                    {
                        if ((this.SelectionMode == SelectionMode.One && this.SelectedIndex == i) ||
                            (this.SelectionMode == SelectionMode.MultiSimple && this.SelectedIndices.Contains(i)) ||
                            (this.SelectionMode == SelectionMode.MultiExtended && this.SelectedIndices.Contains(i)))
                        {
                            OnDrawItem(new DrawItemEventArgs(e.Graphics,
                                                             this.Font,
                                                             irect,
                                                             i,
                                                             DrawItemState.Selected,
                                                             this.ForeColor,
                                                             this.BackColor));
                        }
                        else
                        {
                            OnDrawItem(new DrawItemEventArgs(e.Graphics,
                                                             this.Font,
                                                             irect,
                                                             i,
                                                             DrawItemState.Default,
                                                             this.ForeColor,
                                                             this.BackColor));
                        }
                        iRegion.Complement(irect);
                    }
                }
            }
            base.OnPaint(e);
        }
    }
}
