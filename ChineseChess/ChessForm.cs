/*
 * Runs a two-player Chinese chess game in a Windows Forms window: it draws a 9-column by 10-row
 * board on panel1, places 32 piece controls when the start button is clicked, and keeps a running
 * clock for each side. Moving and capturing are decided by each piece's own Move and Remove; this
 * form only tracks which piece is highlighted (selectChess) and which side acted last (_type).
 * chess_MouseClick handles clicks on pieces and panel1_MouseDown handles clicks on empty board,
 * and both share that state. After each successful move they swap the two timers and update the
 * turn text. btnStart_Click has to run before any piece exists, and it disables its own button.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using ChessItem;
using static IChessItem.Enums;
using IChessItem;
using System.Media;

namespace ChineseChess
{
    public class ChessForm : Form
    {
        /// <summary>
        /// Pixel spacing between adjacent board lines. panel1_Paint draws every line and marker as
        /// a multiple of it. chess_MouseClick multiplies a piece's GridX and GridY by it to get the
        /// coordinates it passes to Move, so changing it rescales both.
        /// </summary>
        private const Int32 _step = 50;
        private System.ComponentModel.IContainer components = null;
        private ToolStripMenuItem 退出ToolStripMenuItem;
        private Button btnStart;
        private ContextMenuStrip contextMenuStrip1;
        private Panel panel1;
        private NotifyIcon notifyIcon1;
        private Label label1;
        private ListBox listBox1;
        private Timer timer1;
        private Label label2;
        private Label label3;
        private Timer timer2;
        /// <summary>
        /// Holds the same (25, 25) pixel origin that panel1_Paint declares locally as start. The
        /// paint code reads only its own copy, so changing this field alone does not move the drawn
        /// board.
        /// </summary>
        private Point Grid = new Point(25, 25);
        /// <summary>
        /// Holds the side that selected or moved last, not the side to move. Starting at Black means
        /// the first selection accepted is Red's, as label1 and timer1 say.
        /// </summary>
        private ChessType _type= ChessType.Black;
        /// <summary>
        /// The piece currently highlighted for moving, or null when none is. chess_MouseClick sets
        /// it and switches it. It is cleared only after a successful Move, there or in
        /// panel1_MouseDown, so a failed Move leaves it selected.
        /// </summary>
        private IChess selectChess;
        public ChessForm()
        {
            InitializeComponent();
            // Red's clock stays off until btnStart_Click turns it on. The 10 ms interval pairs
            // with the 0.01 that timer1_Tick adds on each tick.
            this.timer1.Enabled = false;
            this.timer1.Interval = 10;


        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The container owns both timers, the tray icon and its menu, so disposing it also
                // takes the tray icon away. Mono leaves the tray icon out of the container, so it is
                // disposed here too, while the display is still open.
                components.Dispose();
                notifyIcon1.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 455 by 505 panel leaves room for the grid drawn in panel1_Paint, which reaches 25 +
        /// 8 × 50 = 425 pixels across and 25 + 9 × 50 = 475 down. Both timers, the tray icon and
        /// its menu are created with the components container, and neither timer is enabled here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChessForm));
            this.退出ToolStripMenuItem = new ToolStripMenuItem();
            this.btnStart = new Button();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.panel1 = new Panel();
            this.notifyIcon1 = new NotifyIcon(this.components);
            this.label1 = new Label();
            this.listBox1 = new ListBox();
            this.timer1 = new Timer(this.components);
            this.label2 = new Label();
            this.label3 = new Label();
            this.timer2 = new Timer(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new Size(130, 22);
            this.退出ToolStripMenuItem.Text = "退出(Exit)";
            this.退出ToolStripMenuItem.Click += new EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // btnStart
            // 
            this.btnStart.BackColor = SystemColors.Control;
            this.btnStart.Location = new Point(537, 398);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(67, 30);
            this.btnStart.TabIndex = 3;
            this.btnStart.Text = "开始游戏";
            this.btnStart.UseVisualStyleBackColor = false;
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.退出ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(131, 26);
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.NavajoWhite;
            this.panel1.BorderStyle = BorderStyle.Fixed3D;
            this.panel1.Location = new Point(33, 21);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(455, 505);
            this.panel1.TabIndex = 2;
            this.panel1.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
            this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("宋体", 15F);
            this.label1.Location = new Point(508, 34);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0, 20);
            this.label1.TabIndex = 4;
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Location = new Point(512, 105);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new Size(150, 220);
            this.listBox1.TabIndex = 5;
            // 
            // timer1
            // 
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("隶书", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = Color.Red;
            this.label2.Location = new Point(533, 495);
            this.label2.Name = "label2";
            this.label2.Size = new Size(58, 21);
            this.label2.TabIndex = 6;
            this.label2.Text = "0.00";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("隶书", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label3.ForeColor = Color.Black;
            this.label3.Location = new Point(533, 62);
            this.label3.Name = "label3";
            this.label3.Size = new Size(58, 21);
            this.label3.TabIndex = 7;
            this.label3.Text = "0.00";
            // 
            // timer2
            // 
            this.timer2.Interval = 10;
            this.timer2.Tick += new EventHandler(this.timer2_Tick);
            // 
            // ChessForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(695, 563);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnStart);
            this.Name = "ChessForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.Load += new EventHandler(this.ChessForm_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
       
        /// <summary>
        /// Redraws the whole board on every paint of the panel, through a Graphics taken from
        /// panel1.CreateGraphics. The pen, font, format and Graphics are all disposed at the end.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Int32 step = _step;
            Point start = new Point(25, 25);
            Graphics gPic = panel1.CreateGraphics();
            Pen pMain = new Pen(Color.Black, 2);
            // Ten horizontal lines, rows 0 to 9, each spanning all nine columns from 0 to 8 ×
            // step.
            for (Int32 i = 0; i <= 9; i++)
            {
                gPic.DrawLine(pMain, start.X, start.Y + step * i, start.X + step * 8, start.Y + step * i);
            }

            // The two edge columns run the full height, unbroken across the river.
            gPic.DrawLine(pMain, start.X, start.Y, start.X, start.Y + step * 9);
            gPic.DrawLine(pMain, start.X + step * 8, start.Y, start.X + step * 8, start.Y + step * 9);

            // Inner columns 1 to 7 are drawn in two halves, rows 0 to 4 and rows 5 to 9, so the
            // band between rows 4 and 5 stays open for the river text.
            for (Int32 i = 1; i <= 7; i++)
            {
                gPic.DrawLine(pMain, start.X + step * i, start.Y, start.X + step * i, start.Y + step * 4);
            }

            for (Int32 i = 1; i <= 7; i++)
            {
                gPic.DrawLine(pMain, start.X + step * i, start.Y + step * 5, start.X + step * i, start.Y + step * 9);
            }

            // Crossing diagonals between columns 3 and 5, over rows 0 to 2 and rows 7 to 9, mark
            // the two palaces.
            gPic.DrawLine(pMain, start.X + step * 3, start.Y, start.X + step * 5, start.Y + step * 2);
            gPic.DrawLine(pMain, start.X + step * 5, start.Y, start.X + step * 3, start.Y + step * 2);
            gPic.DrawLine(pMain, start.X + step * 3, start.Y + step * 9, start.X + step * 5, start.Y + step * 7);
            gPic.DrawLine(pMain, start.X + step * 5, start.Y + step * 9, start.X + step * 3, start.X + step * 7);

            // Corner brackets at columns 0, 2, 4, 6 and 8 on rows 3 and 6, where the Bing pieces
            // start. This loop draws the right-hand brackets, offset 0.1 step: i takes 5, 105, 205
            // and 305, so column 8 at the right edge gets none. Each bracket is a short vertical
            // tick plus a 0.2-step arm, one just above and one just below the row line.
            for (Int32 i = Convert.ToInt16(step * 0.1); i < step * 8; i += step * 2)
            {
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 2.7), start.X + i, start.Y + Convert.ToInt16(step * 2.9));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 3.1), start.X + i, start.Y + Convert.ToInt16(step * 3.3));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 2.9), start.X + i + Convert.ToInt16(step * 0.2), start.Y + Convert.ToInt16(step * 2.9));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 3.1), start.X + i + Convert.ToInt16(step * 0.2), start.Y + Convert.ToInt16(step * 3.1));

                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 5.7), start.X + i, start.Y + Convert.ToInt16(step * 5.9));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 6.1), start.X + i, start.Y + Convert.ToInt16(step * 6.3));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 5.9), start.X + i + Convert.ToInt16(step * 0.2), start.Y + Convert.ToInt16(step * 5.9));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 6.1), start.X + i + Convert.ToInt16(step * 0.2), start.Y + Convert.ToInt16(step * 6.1));
            }

            // The left-hand brackets at the same points. Here i takes 95, 195, 295 and 395, which
            // skips column 0 at the left edge.
            for (Int32 i = Convert.ToInt16(step * 1.9); i < step * 8; i += step * 2)
            {
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 2.7), start.X + i, start.Y + Convert.ToInt16(step * 2.9));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 3.1), start.X + i, start.Y + Convert.ToInt16(step * 3.3));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 2.9), start.X + i - Convert.ToInt16(step * 0.2), start.Y + Convert.ToInt16(step * 2.9));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 3.1), start.X + i - Convert.ToInt16(step * 0.2), start.Y + Convert.ToInt16(step * 3.1));

                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 5.7), start.X + i, start.Y + Convert.ToInt16(step * 5.9));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 6.1), start.X + i, start.Y + Convert.ToInt16(step * 6.3));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 5.9), start.X + i - Convert.ToInt16(step * 0.2), start.Y + Convert.ToInt16(step * 5.9));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 6.1), start.X + i - Convert.ToInt16(step * 0.2), start.Y + Convert.ToInt16(step * 6.1));
            }

            // Right-hand brackets at columns 1 and 7 on rows 2 and 7, where the Pao pieces start.
            // The step of 6 × 50 = 300 takes i from 55 to 355 and then past the bound of 400.
            for (Int32 i = Convert.ToInt16(step * 1.1); i < step * 8; i += step * 6)
            {
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 1.7), start.X + i, start.Y + Convert.ToInt16(step * 1.9));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 1.9), start.X + i + Convert.ToInt16(step * 0.2), start.Y + Convert.ToInt16(step * 1.9));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 2.1), start.X + i, start.Y + Convert.ToInt16(step * 2.3));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 2.1), start.X + i + Convert.ToInt16(step * 0.2), start.Y + Convert.ToInt16(step * 2.1));

                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 6.7), start.X + i, start.Y + Convert.ToInt16(step * 6.9));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 6.9), start.X + i + Convert.ToInt16(step * 0.2), start.Y + Convert.ToInt16(step * 6.9));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 7.1), start.X + i, start.Y + Convert.ToInt16(step * 7.3));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 7.1), start.X + i + Convert.ToInt16(step * 0.2), start.Y + Convert.ToInt16(step * 7.1));
            }
            // The matching left-hand brackets, with i at 45 and 345.
            for (Int32 i = Convert.ToInt16(step * 0.9); i < step * 8; i += step * 6)
            {
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 1.7), start.X + i, start.Y + Convert.ToInt16(step * 1.9));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 1.9), start.X + i - Convert.ToInt16(step * 0.2), start.Y + Convert.ToInt16(step * 1.9));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 2.1), start.X + i, start.Y + Convert.ToInt16(step * 2.3));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 2.1), start.X + i - Convert.ToInt16(step * 0.2), start.Y + Convert.ToInt16(step * 2.1));

                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 7.1), start.X + i, start.Y + Convert.ToInt16(step * 7.3));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 7.1), start.X + i - Convert.ToInt16(step * 0.2), start.Y + Convert.ToInt16(step * 7.1));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 6.7), start.X + i, start.Y + Convert.ToInt16(step * 6.9));
                gPic.DrawLine(pMain, start.X + i, start.Y + Convert.ToInt16(step * 6.9), start.X + i - Convert.ToInt16(step * 0.2), start.Y + Convert.ToInt16(step * 6.9));
            }

            var f = new FontFamily("隶书");
            var font = new Font(f, 35);
            var drawFormat = new StringFormat();
            drawFormat.Alignment = StringAlignment.Near;
            // Both river strings sit on row 4, one just after column 1 (pulled 20 pixels left) and
            // one at column 5. With Near alignment each string starts at the given point.
            gPic.DrawString("楚河", font, Brushes.Black, start.X + step - 20, start.Y + step * 4, drawFormat);
            gPic.DrawString("汉界", font, Brushes.Black, start.X + step * 5, start.Y + step * 4, drawFormat);
            drawFormat.Dispose();
            font.Dispose();
            f.Dispose();
            pMain.Dispose();
            gPic.Dispose();
        }

        /// <summary>
        /// Places 16 Red pieces on rows 0 to 3 and 16 Black pieces on rows 6 to 9, and starts Red's
        /// clock. Clearing panel1.Controls first removes any child controls already on the panel.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            panel1.Controls.Clear();
            timer1.Enabled = true;
            this.timer1.Start();
            //车
            for (int i = 0; i <= 8; i += 8)
            {

                // Each piece gets its type, grid position and text in the initializer before
                // InitChess is called, and only then is added to panel1. Every piece below follows
                // the same order, and Red's back row is row 0.
                Ju ju1 = new Ju
                {
                    type = ChessType.Red,
                    GridX = i,
                    GridY = 0,
                    Text = "車"
                };


                ju1.InitChess();
                this.panel1.Controls.Add(ju1);
                // Every piece, of either side, uses this one handler, so the selection rules live
                // in chess_MouseClick.
                ju1.MouseClick += new MouseEventHandler(chess_MouseClick);

            }
            //马 炮
            for (int i = 1; i <= 7; i += 6)
            {
                // The loop takes i = 1 and 7, so the Ma pieces sit on those columns of row 0 and
                // the Pao pieces on the same columns of row 2.
                Ma ma1 = new Ma
                {
                    type = ChessType.Red,
                    GridX = i,
                    GridY = 0,
                    Text = "馬"
                };

                ma1.InitChess();
                this.panel1.Controls.Add(ma1);
                ma1.MouseClick += new MouseEventHandler(chess_MouseClick);


                Pao pao1 = new Pao
                {
                    type = ChessType.Red,
                    GridX = i,
                    GridY = 2,
                    Text = "炮"
                };


                pao1.InitChess();
                this.panel1.Controls.Add(pao1);
                pao1.MouseClick += new MouseEventHandler(chess_MouseClick);
            }

            //象 仕
            for (int i = 2; i <= 6; i += 4)
            {
                Xiang xiang1 = new Xiang
                {
                    type = ChessType.Red,
                    GridX = i,
                    GridY = 0,
                    Text = "象"
                };

                xiang1.InitChess();
                this.panel1.Controls.Add(xiang1);
                xiang1.MouseClick += new MouseEventHandler(chess_MouseClick);
            }

            // i takes 3 and then 5; the next value, 7, fails the bound of 6, so exactly two Shi
            // pieces are placed.
            for (int i = 3; i <= 6; i += 2)
            {
                Shi shi1 = new Shi
                {
                    type = ChessType.Red,
                    GridX = i,
                    GridY = 0,
                    Text = "仕"
                };


                shi1.InitChess();
                this.panel1.Controls.Add(shi1);
                shi1.MouseClick += new MouseEventHandler(chess_MouseClick);
            }

            //帅
            Shuai shuai1 = new Shuai
            {
                type = ChessType.Red,
                GridX = 4,
                GridY = 0,
                Text = "帅"
            };
            shuai1.InitChess();
            this.panel1.Controls.Add(shuai1);
            shuai1.MouseClick += new MouseEventHandler(chess_MouseClick);

            // Five Bing pieces on columns 0, 2, 4, 6 and 8 of row 3, the points bracketed in
            // panel1_Paint.
            for (int i = 0; i <= 8; i += 2)
            {
                Bing bing1 = new Bing
                {
                    type = ChessType.Red,
                    GridX = i,
                    GridY = 3,
                    Text = "卒"
                };


                bing1.InitChess();
                this.panel1.Controls.Add(bing1);
                bing1.MouseClick += new MouseEventHandler(chess_MouseClick);
            }
            // Nothing in this form enables the button again, so the pieces are placed once per
            // form.
            this.btnStart.Enabled = false;

            //////////////////////////////////////////黑方//////////////////
            //车
            for (int i = 0; i <= 8; i += 8)
            {
                // Black mirrors Red: its back row is 9, its Pao pieces are on row 7 and its Bing
                // pieces on row 6.
                Ju ju1 = new Ju
                {
                    type = ChessType.Black,
                    GridX = i,
                    GridY = 9,
                    Text = "车"
                };


                ju1.InitChess();
                this.panel1.Controls.Add(ju1);
                ju1.MouseClick += new MouseEventHandler(chess_MouseClick);

            }
            //马 炮
            for (int i = 1; i <= 7; i += 6)
            {
                Ma ma1 = new Ma
                {
                    type = ChessType.Black,
                    GridX = i,
                    GridY = 9,
                    Text = "马"
                };

                ma1.InitChess();
                this.panel1.Controls.Add(ma1);
                ma1.MouseClick += new MouseEventHandler(chess_MouseClick);


                Pao pao1 = new Pao
                {
                    type = ChessType.Black,
                    GridX = i,
                    GridY = 7,
                    Text = "炮"
                };


                pao1.InitChess();
                this.panel1.Controls.Add(pao1);
                pao1.MouseClick += new MouseEventHandler(chess_MouseClick);
            }

            //象 仕
            for (int i = 2; i <= 6; i += 4)
            {
                Xiang xiang1 = new Xiang
                {
                    type = ChessType.Black,
                    GridX = i,
                    GridY = 9,
                    Text = "相"
                };

                xiang1.InitChess();
                this.panel1.Controls.Add(xiang1);
                xiang1.MouseClick += new MouseEventHandler(chess_MouseClick);
            }

            for (int i = 3; i <= 6; i += 2)
            {
                Shi shi1 = new Shi
                {
                    type = ChessType.Black,
                    GridX = i,
                    GridY = 9,
                    Text = "士"
                };


                shi1.InitChess();
                this.panel1.Controls.Add(shi1);
                shi1.MouseClick += new MouseEventHandler(chess_MouseClick);
            }

            //帅
            Shuai shuai2 = new Shuai
            {
                type = ChessType.Black,
                GridX = 4,
                GridY = 9,
                Text = "将"
            };

            shuai2.InitChess();
            this.panel1.Controls.Add(shuai2);
            shuai2.MouseClick += new MouseEventHandler(chess_MouseClick);

            for (int i = 0; i <= 8; i += 2)
            {
                Bing bing1 = new Bing
                {
                    type = ChessType.Black,
                    GridX = i,
                    GridY = 6,
                    Text = "兵"
                };


                bing1.InitChess();
                this.panel1.Controls.Add(bing1);
                bing1.MouseClick += new MouseEventHandler(chess_MouseClick);
            }

        }

        private void chess_MouseClick(object sender, MouseEventArgs e)
        {

            // With nothing selected, a piece can be picked up only if its side differs from _type,
            // which after a move holds the side that just moved. For example, after Red moves,
            // _type stays Red. A Red click then fails this test and the next one and does nothing,
            // while a Black click selects.
            if (selectChess == null && _type != ((IChess)sender).type)
            {
                selectChess = (IChess)sender;
                selectChess.IsChecked = true;
                _type = selectChess.type;
                return;
            }
            if (selectChess != null)
            {
                // Clicking another piece of the selected side moves the highlight to it instead of
                // attempting a move.
                if (((IChess)sender).type == _type)
                {
                    selectChess.IsChecked = false;
                    selectChess = (IChess)sender;
                    selectChess.IsChecked = true;
                    return;
                }

                // A piece of the other side is a capture attempt. The selected piece's Move gets
                // the target's grid position scaled to pixels: a target at GridX 2, GridY 6 gives
                // (100, 300). Only Move's result decides whether the capture happens. On failure,
                // the selection and _type stay as they are.
                if (selectChess.Move(((IChess)sender).GridX*_step, ((IChess)sender).GridY*_step))
                {
                    ((IChess)sender).Remove();
                    // Compares the enum's name with the text "Red", so any other side takes the
                    // else branch.
                    if (_type.ToString() == "Red")
                    {
                        // Red just moved, so Black's clock (timer2) runs and Red's stops. Only
                        // this branch adds to listBox1, writing the moving piece's ToString
                        // followed by the captured piece's GridX.
                        this.timer2.Start();
                        this.timer1.Stop();
                        listBox1.Items.Add(selectChess.ToString() + ((IChess)sender).GridX.ToString());
                        label1.Text = "现在该黑方走棋";
                    }
                    else
                    {
                        // After these three calls timer1, Red's clock, is running and timer2 is
                        // stopped.
                        this.timer2.Enabled = true;
                        this.timer1.Start();
                        this.timer2.Stop();
                        label1.Text = "现在该红方走棋";
                    }
                    // Clearing the selection ends the turn. _type keeps the side that moved, so
                    // the next pick must come from the other side.
                    selectChess.IsChecked = false;
                    selectChess = null;
                }
            }
        }
        /// <summary>
        /// Handles a click on the board itself rather than on a piece. It swaps the clocks the same
        /// way a capture does, but passes the raw panel-client pixel position to Move, removes no
        /// piece and adds nothing to listBox1. With nothing selected the click is ignored.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {

            if (selectChess != null)
            {
                if (selectChess.Move(e.X, e.Y))
                {
                    if (_type.ToString() == "Red")
                    {
                        this.timer2.Start();
                        this.timer1.Stop();
                        label1.Text = "现在该黑方走棋";
                    }
                    else
                    {
                        this.timer2.Enabled = true;
                        this.timer1.Start();
                        this.timer2.Stop();
                        label1.Text = "现在该红方走棋";
                    }
                    selectChess.IsChecked = false;
                    selectChess = null;
                }
            }

        }

        private void ChessForm_Load(object sender, EventArgs e)
        {
            // label1 starts with this text. After that the two click handlers switch it between
            // the two turn messages.
            label1.Text = "默认红方先走!";

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Red's clock is kept only as label text. Each tick parses the text, adds 0.01 and
            // writes it back, both steps using the current culture. The display advances 1.00 per
            // 100 ticks.
            label2.Text = (Convert.ToDouble(label2.Text) + 0.01).ToString();
        }

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Stops Red's clock and then disposes the form, which runs the Dispose override above.
            // timer2 is not stopped here; it is disposed along with the container.
            this.timer1.Stop();
            Dispose();
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            // Black's clock, the counterpart of timer1_Tick, shown in label3 and driven by timer2.
            label3.Text = (Convert.ToDouble(label3.Text) + 0.01).ToString();
        }
    }
}
