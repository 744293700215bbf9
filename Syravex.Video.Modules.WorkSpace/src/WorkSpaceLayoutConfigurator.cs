/*
 * Draws an editable grid in which each cell holds an integer id, and cells sharing an id form one
 * rectangular merged block. Init sizes and numbers the grid, and a left-button drag marks ids,
 * widening the selection until it covers a full rectangle. Merge, from the menu or Delete or
 * Space, gives every marked cell the first marked id; Undo, from the menu or Ctrl+Z, restores the
 * last merge from a stack. MergeCell applies stored merges without undo history. TotalCellCount
 * follows the number of distinct blocks, and Paint draws one rectangle per id.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using Syravex.Video.Modules.WorkSpace.Views.LayoutEditorView;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.WorkSpace 
{
    public class WorkSpaceLayoutConfigurator : UserControl
    {
        /// <summary>
        /// Row-major id matrix, null until Init; equal ids mean the cells belong to one block.
        /// </summary>
        public int[][] arr;

        private System.ComponentModel.IContainer components = null;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem mergeToolStripMenuItem;
        private ToolStripMenuItem undoToolStripMenuItem;

        /// <summary>
        /// Ids currently selected; element 0 is the id every marked cell takes on Merge.
        /// </summary>
        List<int> m_MarkedCells = new List<int>();
        /// <summary>
        /// Gap in pixels between cells and around the border; the black background shows through it
        /// as grid lines.
        /// </summary>
        private int SPACE = 1;
        /// <summary>
        /// Size of one cell, computed only in Init from the control's size at that moment.
        /// </summary>
        float m_Width, m_Height;
        RectangleF m_PaintedRect = new RectangleF();
        PointF m_StartPoint = PointF.Empty;
        /// <summary>
        /// Number of distinct blocks: it starts at rows times columns and drops by one for each
        /// block absorbed.
        /// </summary>
        int m_TotalCellCount;
        SolidBrush m_Brush = new SolidBrush(Color.FromArgb(197, 204, 217));
        int m_Rows = 2;
        int m_Columns = 2;

        /// <summary>
        /// Each entry holds the cells one Merge changed, together with their former ids.
        /// </summary>
        Stack<List<MergedCell>> m_UndoMergeCollection = new Stack<List<MergedCell>>();
        /// <summary>
        /// Ids already drawn during the current paint.
        /// </summary>
        List<int> m_SkipPoints = new List<int>();

        public WorkSpaceLayoutConfigurator()
        {
            InitializeComponent();
            mergeToolStripMenuItem.Text = ReviewLocalizationManager.Instance.LocalizeString(mergeToolStripMenuItem.Text);
            undoToolStripMenuItem.Text = ReviewLocalizationManager.Instance.LocalizeString(undoToolStripMenuItem.Text);
            
            // Double-buffered user painting keeps the red selection from flickering while
            // dragging.
            SetStyle(
               ControlStyles.UserPaint |
               ControlStyles.AllPaintingInWmPaint |
               ControlStyles.OptimizedDoubleBuffer
               , true);
            this.MouseDown += new MouseEventHandler(WorkSpaceLayoutConfigurator_MouseDown);
            this.MouseUp += new MouseEventHandler(WorkSpaceLayoutConfigurator_MouseUp);
            this.MouseMove += new MouseEventHandler(WorkSpaceLayoutConfigurator_MouseMove);
            this.ContextMenuStrip = contextMenuStrip1;
        }
        public int Rows
        {
            get { return m_Rows; }
        }
        public int Columns
        {
            get { return m_Columns; }
        }
        public int TotalCellCount
        {
            get { return m_TotalCellCount; }
        }
        public int[][] Matrix
        {
            get { return arr; }
        }
        void WorkSpaceLayoutConfigurator_MouseMove(object sender, MouseEventArgs e)
        {
            // Only a left-button drag over a grid that Init has built selects cells.
            if (e.Button != MouseButtons.Left || arr == null)
            {
                return;
            }

            m_MarkedCells.Clear();
            float minX = m_StartPoint.X < e.X ? m_StartPoint.X : e.X;
            float maxX = m_StartPoint.X > e.X ? m_StartPoint.X : e.X;

            float minY = m_StartPoint.Y < e.Y ? m_StartPoint.Y : e.Y;
            float maxY = m_StartPoint.Y > e.Y ? m_StartPoint.Y : e.Y;

            // Each corner is converted on one axis at a time; the other coordinate is passed as 0
            // and ignored.
            Point p = CellFromPoint(minX, 0);
            int minJ = p.X;

            p = CellFromPoint(maxX, 0);
            int MaxJ = p.X;

            p = CellFromPoint(0, minY);
            int MinI = p.Y;

            int MaxI = CellFromPoint(0, maxY).Y;
            // Points left of or above the grid can give -1, so the lower bounds are clamped to 0;
            // upper bounds are already clamped in CellFromPoint.
            MinI = MinI < 0 ? 0 : MinI;
            minJ = minJ < 0 ? 0 : minJ;
            for (int i = MinI; i <= MaxI; i++)
            {
                for (int j = minJ; j <= MaxJ; j++)
                {
                    CellFromPoint(i, j);
                    if (arr.Length > i && arr[i].Length > j && !m_MarkedCells.Contains(arr[i][j]))
                    {
                        m_MarkedCells.Add(arr[i][j]);
                    }
                }
            }
            Rectangle prevRect;
            // Rectangle serves only to hold the four bounds (min column, max column, min row, max
            // row) so that two passes can be compared by value.
            Rectangle curRect = new Rectangle(minJ, MaxJ, MinI, MaxI);

            // Marking part of a merged block pulls in the whole block, which can widen the area
            // and pull in more blocks, so Iterate repeats until the bounds stop changing. For
            // example, a drag inside one cell of a top-left 2x2 block grows the bounds to rows 0-1
            // and columns 0-1.
            do
            {
                prevRect = curRect;
                curRect = Iterate(minJ, MaxJ, MinI, MaxI);
            } while (prevRect != curRect);

            Invalidate();


        }
        // not optimal
        private Rectangle Iterate(int MinJ, int MaxJ, int MinI, int MaxI)
        {
            // First pass: widen the bounds to every cell whose id is marked.
            for (int i = 0; i < arr.Length; i++)
            {
                for (int j = 0; j < arr[i].Length; j++)
                {
                    if (m_MarkedCells.Contains(arr[i][j]))
                    {
                        MinJ = MinJ < j ? MinJ : j;
                        MaxJ = MaxJ > j ? MaxJ : j;

                        MinI = MinI < i ? MinI : i;
                        MaxI = MaxI > i ? MaxI : i;
                    }
                }
            }

            // Second pass: mark every id inside the widened bounds, so the selection fills a
            // rectangle.
            for (int i = MinI; i <= MaxI; i++)
            {
                for (int j = MinJ; j <= MaxJ; j++)
                {
                    Point p = CellFromPoint(i, j);
                    if (i >= 0 && j >= 0 && i < arr.Length && j < arr[i].Length && !m_MarkedCells.Contains(arr[i][j]))
                    {
                        m_MarkedCells.Add(arr[i][j]);
                    }
                }
            }

            return new Rectangle(MinJ, MaxJ, MinI, MaxI);
        }
        /// <summary>
        /// Maps a pixel to (column, row) by dividing by the cell pitch, which is cell size plus
        /// SPACE; positions past the right or bottom edge are pulled just inside. For example, a
        /// width of 313 with 3 columns gives 103-pixel cells and a pitch of 104, so X = 210 gives
        /// column 2, and X = 400 becomes 311, also column 2.
        /// </summary>
        private Point CellFromPoint(float X, float Y)
        {
            X = X > (this.Width - SPACE) ? this.Width - SPACE * 2 : X;
            Y = Y > (this.Height - SPACE) ? this.Height - SPACE * 2 : Y;
            int i = (int)(Y / (m_Height + SPACE));
            int j = (int)(X / (m_Width + SPACE));
            return new Point(j, i);
        }
        void WorkSpaceLayoutConfigurator_MouseUp(object sender, MouseEventArgs e)
        {
            // Only the drag origin is reset; the marked ids stay so that Merge can use them after
            // the button is released.
            m_StartPoint = PointF.Empty;
        }

        void WorkSpaceLayoutConfigurator_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            lock (this)
            {
                m_MarkedCells.Clear();
                m_StartPoint = new PointF(e.X, e.Y);
            }

        }

        private void WorkSpaceLayoutConfigurator_Paint(object sender, PaintEventArgs e)
        {
            m_SkipPoints.Clear();
            if (arr != null)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    for (int j = 0; j < arr[i].Length; j++)
                    {
                        // Each id is drawn once, from its first cell in row-major order, which is
                        // the block's top-left corner, and stretched over its run to the right and
                        // downward.
                        if (!m_SkipPoints.Contains(arr[i][j]))
                        {
                            m_SkipPoints.Add(arr[i][j]);
                            int mul = 1, col = 1;
                            
                            while ((j + col < arr[i].Length) && arr[i][j + col] == arr[i][j])
                            {
                                col++;
                            }
                            while ((i + mul < arr.Length) && arr[i + mul][j] == arr[i][j])
                            {
                                mul++;
                            }
                            // The position skips the border plus one gap per preceding cell, and
                            // the size covers the gaps inside the block. With 103-pixel cells,
                            // column 1 starts at 103 + 2 = 105, and a two-column block is 2 x 103
                            // + 1 = 207 wide.
                            float colW = (j * m_Width) + (j + 1) * SPACE;
                            float rowH = (i * m_Height) + (i + 1) * SPACE;
                            float totalW = (m_Width * col) + SPACE * (col - 1);
                            float totalH = m_Height * mul + SPACE * (mul - 1);
                            if (m_MarkedCells.Contains(arr[i][j]))
                            {
                                e.Graphics.FillRectangle(Brushes.Red, colW, rowH, totalW, totalH);
                            }
                            else
                            {
                                e.Graphics.FillRectangle(m_Brush, colW, rowH, totalW, totalH);
                            }
                        }
                    }
                }
            }
        }

        public void Init(int rows, int columns)
        {
            m_MarkedCells.Clear();
            m_PaintedRect = RectangleF.Empty;
            m_StartPoint = PointF.Empty;
            m_Rows = rows;
            m_Columns = columns;
            m_TotalCellCount = rows * columns;
            arr = new int[rows][];
            // The columns + 1 gaps are subtracted before dividing; a 313-pixel width with 3
            // columns gives (313 - 4) / 3 = 103.
            m_Width = ((float)(this.Width - ((columns + 1) * SPACE))) / (float)(columns);
            m_Height = ((float)(this.Height - ((rows + 1) * SPACE))) / (float)(rows);
            for (int i = 0; i < rows; i++)
            {
                arr[i] = new int[columns];
            }
            InitCells();
            // Undo entries refer to the old grid's cells, so they are discarded.
            m_UndoMergeCollection.Clear();
            Invalidate();
        }
        void InitCells()
        {
            // Numbers the cells 0 to rows x columns - 1, row by row, so every id starts distinct
            // and nothing is merged.
            int counter = 0;
            for (int i = 0; i < arr.Length; i++)
            {

                for (int j = 0; j < arr[i].Length; j++)
                {
                    arr[i][j] = counter++;
                }

            }
        }

        private void mergeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Merge();
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Delete or Space merges the selection; the key is still passed on to the base
            // handling below.
            if (keyData == Keys.Delete || keyData == Keys.Space)
            {
                Merge();
            }
            if ((keyData & Keys.Z) == Keys.Z && (keyData & Keys.Control) == Keys.Control)
            {
                UnMerge();
            }
            return base.ProcessCmdKey(ref msg, keyData);

        }

        /// <summary>
        /// The parameters are start row, start column, row count and column count, because the
        /// loops index arr[row][column]. No undo entry is pushed, so Ctrl+Z cannot undo merges
        /// applied here.
        /// </summary>
        public void MergeCell(int x, int y, int width, int height)
        {
            for (int i = x; i < x + width; i++)
            {
                for (int j = y; j < y + height; j++)
                {
                    if (arr[i][j] != arr[x][y])
                    {
                        // The count drops once per changed cell, which equals the number of blocks
                        // absorbed only when those cells hold distinct ids, as after Init; a 2x2
                        // block on a fresh grid changes 3 cells and lowers the count by 3.
                        m_TotalCellCount--;
                        arr[i][j] = arr[x][y];
                    }
                }
            }
            Clear();
            Invalidate();
        }
        void UnMerge()
        {
            if (m_UndoMergeCollection.Count > 0)
            {
                var prevMerge = m_UndoMergeCollection.Pop();
                foreach (var item in prevMerge)
                {
                    arr[item.Y][item.X] = item.Value;
                }
                // Each restored block adds one back, which matches the single decrement made for it
                // in Merge.
                int restoredBlocks = 0;
                for (int k = 0; k < prevMerge.Count; k++)
                {
                    // A value counts only at its first occurrence; restored values 1, 1, 3 count
                    // as 2.
                    if (prevMerge.FindIndex(c => c.Value == prevMerge[k].Value) == k)
                    {
                        restoredBlocks++;
                    }
                }
                m_TotalCellCount = m_TotalCellCount + restoredBlocks;
            }
            Invalidate();
        }
        void Merge()
        {
            List<MergedCell> mergesCell = new List<MergedCell>();
            if (m_MarkedCells.Count > 0)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    for (int j = 0; j < arr[i].Length; j++)
                    {
                        // Marked cells are rewritten row by row; cells that already hold the
                        // target id are left alone.
                        if (m_MarkedCells.Contains(arr[i][j]))
                        {
                            if (arr[i][j] != m_MarkedCells[0])
                            {
                                // The count drops once per distinct id absorbed. On a fresh 3x3
                                // grid, selecting the top-left 2x2 marks ids 0, 1, 3 and 4; cells
                                // 1, 3 and 4 take id 0, and the count goes from 9 to 6.
                                if (!mergesCell.Exists(c => c.Value == arr[i][j]))
                                {
                                    m_TotalCellCount--;
                                }
                                MergedCell merCell = new MergedCell();
                                merCell.X = j;
                                merCell.Y = i;
                                merCell.Value = arr[i][j];
                                mergesCell.Add(merCell);
                                arr[i][j] = m_MarkedCells[0];
                            }
                        }
                    }
                }
                Clear();
                // The list is pushed even when empty, as when the selection is a single block;
                // Undo then pops it with no change.
                m_UndoMergeCollection.Push(mergesCell);
                Invalidate();
            }
        }
        /// <summary>
        /// Drops the selection and the drag origin after a merge.
        /// </summary>
        void Clear()
        {
            m_PaintedRect = RectangleF.Empty;
            m_StartPoint = PointF.Empty;
            m_MarkedCells.Clear();
        }

        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UnMerge();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the context menu with Merge and Undo, the black background and the Paint
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.mergeToolStripMenuItem = new ToolStripMenuItem();
            this.undoToolStripMenuItem = new ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.mergeToolStripMenuItem,
                this.undoToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(153, 70);
            // 
            // mergeToolStripMenuItem
            // 
            this.mergeToolStripMenuItem.Name = "mergeToolStripMenuItem";
            this.mergeToolStripMenuItem.Size = new Size(152, 22);
            this.mergeToolStripMenuItem.Text = "Merge";
            this.mergeToolStripMenuItem.Click += new EventHandler(this.mergeToolStripMenuItem_Click);
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.Size = new Size(152, 22);
            this.undoToolStripMenuItem.Text = "Undo";
            this.undoToolStripMenuItem.Click += new EventHandler(this.undoToolStripMenuItem_Click);
            // 
            // WorkSpaceLayoutConfigurator
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.Name = "WorkSpaceLayoutConfigurator";
            this.Size = new Size(313, 277);
            this.Paint += new PaintEventHandler(this.WorkSpaceLayoutConfigurator_Paint);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }

}
