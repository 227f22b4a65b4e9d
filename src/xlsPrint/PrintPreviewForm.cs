/*
 * Shows a print preview of one page of a PrintXls report, with a toolbar to change page, zoom,
 * print settings and printing. The constructor builds the controls, then fills the page list,
 * selects the zoom entry that matches the current factor, and sizes the preview panel. The page
 * list and the zoom list feed CurrentPage and ViewSizeBl, and a change to either one repaints the
 * white panel. Its Paint handler passes the drawing to the report's StartPrint.
 */
using System;
using GlControl;
using System.Windows.Forms;
using System.Drawing;

namespace xlsPrint{
	/// <summary>
	/// PrintPreviewForm 的摘要说明。
	/// </summary>
	internal class PrintPreviewForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Report being previewed; it supplies the page count, the drawing, the pagination and the
        /// printing.
        /// </summary>
        private PrintXls xlsRpt;
        /// <summary>
        /// One-based page shown, kept equal to the page list's SelectedIndex + 1.
        /// </summary>
        private int CurrentPage;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;
        private myPanel PrintWindowPanel;
        private myPanel PrintViewPanel;
		internal System.Windows.Forms.ToolStrip ToolStrip1;
		internal System.Windows.Forms.ToolStripButton PrintSet_ToolStripButton;
		private System.Windows.Forms.ToolStripButton Pre_ToolStripButton;
		private System.Windows.Forms.ToolStripButton Next_ToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		internal System.Windows.Forms.ToolStripButton ExitToolStripButton;
		private System.Windows.Forms.ToolStripComboBox Page_ToolStripComboBox;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.ToolStripLabel toolStripLabel2;
		private System.Windows.Forms.ToolStripComboBox Bl_ToolStripComboBox;
		internal System.Windows.Forms.ToolStripButton Print_ToolStripButton;
        /// <summary>
        /// Cleared by SetSize and set again by the preview Paint handler, so SetSize can tell
        /// whether a paint already ran.
        /// </summary>
        private bool PaintYn = true;
        /// <summary>
        /// Zoom factor; 0.75 matches the "75%" entry that GetCombo selects at startup.
        /// </summary>
        private float _viewSizeBl = 0.75f;
		public PrintPreviewForm(PrintXls rpt,int ctPage){
            this.xlsRpt = rpt;
            this.CurrentPage = ctPage;
			InitializeComponent();
            StartSet();
		}

        private void StartSet(){
            SetPageCombo();
            GetCombo();
            SetSize();
        }
        
        //构造打印页面选择控件
        private void SetPageCombo(){
            // Detached while the list is rebuilt, so Clear, AddRange and the SelectedIndex
            // assignment do not each trigger a redraw.
            Page_ToolStripComboBox.SelectedIndexChanged -= new System.EventHandler(this.Page_ToolStripComboBox_SelectedIndexChanged);
            // Also removes the two placeholder entries added by InitializeComponent.
            Page_ToolStripComboBox.Items.Clear();
            if (this.xlsRpt.PageCount > 0){
                object[] plst = new object[this.xlsRpt.PageCount];
                for(int i = 0; i < this.xlsRpt.PageCount;i++){
                    plst[i] = (i+1);
                }
                Page_ToolStripComboBox.Items.AddRange(plst);
            } 
            // With no pages and CurrentPage 1 this is 0 > 0, so nothing is selected.
            if ( Page_ToolStripComboBox.Items.Count > CurrentPage - 1){
                Page_ToolStripComboBox.SelectedIndex = CurrentPage - 1;
            }
            Page_ToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.Page_ToolStripComboBox_SelectedIndexChanged);
        }
        private void GetCombo(){
            string strBl;
            float dZoomBl;
            // Each entry such as "75%" becomes 75 and then 0.75, and the entry equal to the
            // current factor is selected. Setting SelectedItem fires
            // Bl_ToolStripComboBox_SelectedIndexChanged, which leaves the factor unchanged because
            // it is equal.
            foreach(object sect in Bl_ToolStripComboBox.Items){
                strBl = sect.ToString();
                strBl = strBl.Replace("%", "");
                float.TryParse(strBl, out dZoomBl);
                dZoomBl = dZoomBl / 100;
                if (dZoomBl == this._viewSizeBl){
                    this.Bl_ToolStripComboBox.SelectedItem = sect;
                    break;
                }
            }
        }
       private void SetSize(){
            PaintYn = false;

            // Starts from the full bounds and then scales them by the zoom, so the panel shows the
            // page at the chosen size.
            int w = Printer.Bounds.Width;
            int h = Printer.Bounds.Height;
            PrintViewPanel.Size = new Size(w, h );
            PrintViewPanel.Scale(new SizeF(ViewSizeBl, ViewSizeBl));
            // Centres the page horizontally when it is narrower than the scrolling panel, and
            // otherwise pins it near the left edge.
            if (PrintWindowPanel.Width > PrintViewPanel.Width) {
                PrintViewPanel.Left = (PrintWindowPanel.Width - PrintViewPanel.Width) / 2;
            } else  {
                PrintViewPanel.Left = 1;
            }
            // Forces a repaint only if no Paint ran since PaintYn was cleared.
            if (!PaintYn) {
                PrintViewPanel.Refresh();
            }
        }
         
        //打印预览Panel
        private void PrintViewPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
             PaintYn = true;

             this.xlsRpt.StartPrint(e.Graphics, ViewSizeBl, CurrentPage);
        }

        /// <summary>
        /// Re-centres the page when the form resizes, using the same rule as SetSize.
        /// </summary>
        private void PrintWindowPanel_Resize(object sender, System.EventArgs e)
        {
            if (PrintWindowPanel.Width > PrintViewPanel.Width)
            {
                PrintViewPanel.Left = (PrintWindowPanel.Width - PrintViewPanel.Width) / 2;
            }
            else
            {
                PrintViewPanel.Left = 1;
            }

        }
        private void BlComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        //显示比例
        private float ViewSizeBl{
            get { return _viewSizeBl; }
            // Ignores values outside 0.1 to 3 and values equal to the current one, so repeated or
            // equal selections cause no resize.
            set
            {
                if (value > 0.1 && value < 3 && this._viewSizeBl != value)
                {
                    this._viewSizeBl = value;
                    SetSize();
                }
            }
        }
  
        private void PrintViewPanel_Click(object sender, System.EventArgs e)
        {
            PrintViewPanel.Select();
        }
        private void RefreshPrintView() {
            PrintViewPanel.Refresh();
        }
        private void PrintSet_ToolStripButton_Click(object sender, System.EventArgs e)
        {
            PrintSet psf;
            psf = new PrintSet(xlsRpt);
            psf.ShowDialog();
            // Repaginates before rebuilding the page list, so the list gets the new count. It
            // returns to page 1 only when pages exist.
            if (psf.saveYn) {
                xlsRpt.SetPages();
                if (xlsRpt.PageCount > 0) {
                    CurrentPage = 1;
                }
                this.SetSize();
                this.SetPageCombo();
                xlsRpt.oSheet.SavePrintSet();
            }
            psf.Dispose();
        }

        private void Pre_ToolStripButton_Click(object sender, System.EventArgs e)
        {
            // Only moves the selection; the page handler then updates CurrentPage and redraws.
            if (Page_ToolStripComboBox.SelectedIndex > 0)
            {
                Page_ToolStripComboBox.SelectedIndex--;
            }
        }

        private void Next_ToolStripButton_Click(object sender, System.EventArgs e)
        {
            if (Page_ToolStripComboBox.SelectedIndex < Page_ToolStripComboBox.Items.Count - 1)
            {
                Page_ToolStripComboBox.SelectedIndex++;
            }
        }

        private void Print_ToolStripButton_Click(object sender, System.EventArgs e)
        {

            // The dialog starts with the range set to the current page alone. The printed range is
            // whatever the dialog returns after OK.
            PrintForm printForm = new PrintForm();
            printForm.AllPageYn = false;
            printForm.StartPage = CurrentPage;
            printForm.EndPage =  CurrentPage;
            printForm.PageCount = xlsRpt.PageCount; ;
            printForm.ShowDialog();
            if (printForm.OkYn)
            {
                xlsRpt.Print("个人信息表", printForm.AllPageYn,printForm.StartPage,printForm.EndPage);
            }
            printForm.Dispose();
        }

        private void Page_ToolStripComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Converts the zero-based index to a page number; for example, index 2 gives page 3.
            CurrentPage = Page_ToolStripComboBox.SelectedIndex + 1;
            RefreshPrintView();
        }
        private void Bl_ToolStripComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string strBl = Bl_ToolStripComboBox.Text;
            float dZoomBl;
            strBl = strBl.Replace("%", "");
            float.TryParse(strBl, out dZoomBl);
            // "200%" gives 200, which passes this test, and then 2.0 passes the setter's own
            // bounds.
            if (dZoomBl > 0 && dZoomBl < 300)
            {
                ViewSizeBl = dZoomBl / 100;
            }
        }

        private void ExitToolStripButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void PrintWindowPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        /// <summary>
        /// The page list's two entries are placeholders. The zoom list's handler is attached here,
        /// which is why selecting an item in GetCombo runs it.
        /// </summary>
        private void InitializeComponent() {
            this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.Pre_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.Next_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.Page_ToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.Bl_ToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.PrintSet_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.Print_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ExitToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.PrintWindowPanel = new GlControl.myPanel();
            this.PrintViewPanel = new GlControl.myPanel();
            this.ToolStrip1.SuspendLayout();
            this.PrintWindowPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolStrip1
            // 
            this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Pre_ToolStripButton,
            this.Next_ToolStripButton,
            this.toolStripLabel1,
            this.Page_ToolStripComboBox,
            this.toolStripLabel2,
            this.Bl_ToolStripComboBox,
            this.toolStripSeparator2,
            this.PrintSet_ToolStripButton,
            this.Print_ToolStripButton,
            this.ExitToolStripButton});
            this.ToolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.Size = new System.Drawing.Size(977, 25);
            this.ToolStrip1.TabIndex = 13;
            this.ToolStrip1.Text = "ToolStrip1";
            // 
            // Pre_ToolStripButton
            // 
            this.Pre_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Pre_ToolStripButton.Name = "Pre_ToolStripButton";
            this.Pre_ToolStripButton.Size = new System.Drawing.Size(48, 21);
            this.Pre_ToolStripButton.Text = "上一页";
            this.Pre_ToolStripButton.Click += new System.EventHandler(this.Pre_ToolStripButton_Click);
            // 
            // Next_ToolStripButton
            // 
            this.Next_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Next_ToolStripButton.Name = "Next_ToolStripButton";
            this.Next_ToolStripButton.Size = new System.Drawing.Size(48, 21);
            this.Next_ToolStripButton.Text = "下一页";
            this.Next_ToolStripButton.Click += new System.EventHandler(this.Next_ToolStripButton_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(44, 17);
            this.toolStripLabel1.Text = "选择页";
            //  
            // Page_ToolStripComboBox
            // 
            this.Page_ToolStripComboBox.AutoSize = false;
            this.Page_ToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Page_ToolStripComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Page_ToolStripComboBox.Items.AddRange(new object[] {
            "个人",
            "企业"});
            this.Page_ToolStripComboBox.Name = "Page_ToolStripComboBox";
            this.Page_ToolStripComboBox.Size = new System.Drawing.Size(60, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(56, 17);
            this.toolStripLabel2.Text = "预览比例";
            // 
            // Bl_ToolStripComboBox
            // 
            this.Bl_ToolStripComboBox.AutoSize = false;
            this.Bl_ToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Bl_ToolStripComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Bl_ToolStripComboBox.Items.AddRange(new object[] {
            "200%",
            "175%",
            "150%",
            "125%",
            "100%",
            "75%",
            "50%",
            "25%"});
            this.Bl_ToolStripComboBox.Name = "Bl_ToolStripComboBox";
            this.Bl_ToolStripComboBox.Size = new System.Drawing.Size(60, 25);
            this.Bl_ToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.Bl_ToolStripComboBox_SelectedIndexChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 23);
            // 
            // PrintSet_ToolStripButton
            // 
            this.PrintSet_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PrintSet_ToolStripButton.Name = "PrintSet_ToolStripButton";
            this.PrintSet_ToolStripButton.Size = new System.Drawing.Size(76, 21);
            this.PrintSet_ToolStripButton.Text = "打印设置";
            this.PrintSet_ToolStripButton.Click += new System.EventHandler(this.PrintSet_ToolStripButton_Click);
            // 
            // Print_ToolStripButton
            // 
            this.Print_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Print_ToolStripButton.Name = "Print_ToolStripButton";
            this.Print_ToolStripButton.Size = new System.Drawing.Size(23, 20);
            this.Print_ToolStripButton.Text = "打印";
            this.Print_ToolStripButton.ToolTipText = "直接打印";
            this.Print_ToolStripButton.Click += new System.EventHandler(this.Print_ToolStripButton_Click);
            // 
            // ExitToolStripButton
            // 
            this.ExitToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExitToolStripButton.Name = "ExitToolStripButton";
            this.ExitToolStripButton.Size = new System.Drawing.Size(52, 21);
            this.ExitToolStripButton.Text = "退出";
            this.ExitToolStripButton.Click += new System.EventHandler(this.ExitToolStripButton_Click);
            // 
            // PrintWindowPanel
            // 
            this.PrintWindowPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PrintWindowPanel.AutoScroll = true;
            this.PrintWindowPanel.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.PrintWindowPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PrintWindowPanel.Controls.Add(this.PrintViewPanel);
            this.PrintWindowPanel.Location = new System.Drawing.Point(4, 28);
            this.PrintWindowPanel.Name = "PrintWindowPanel";
            this.PrintWindowPanel.Size = new System.Drawing.Size(970, 629);
            this.PrintWindowPanel.TabIndex = 1;
            this.PrintWindowPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.PrintWindowPanel_Paint);
            this.PrintWindowPanel.Resize += new System.EventHandler(this.PrintWindowPanel_Resize);
            // 
            // PrintViewPanel
            // 
            this.PrintViewPanel.BackColor = System.Drawing.Color.White;
            this.PrintViewPanel.Location = new System.Drawing.Point(3, 3);
            this.PrintViewPanel.Name = "PrintViewPanel";
            this.PrintViewPanel.Size = new System.Drawing.Size(962, 456);
            this.PrintViewPanel.TabIndex = 0;
            this.PrintViewPanel.Click += new System.EventHandler(this.PrintViewPanel_Click);
            this.PrintViewPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.PrintViewPanel_Paint);
            // 
            // PrintPreviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(977, 656);
            this.Controls.Add(this.ToolStrip1);
            this.Controls.Add(this.PrintWindowPanel);
            this.DoubleBuffered = true;
            this.Name = "PrintPreviewForm";
            this.Text = "打印预览";
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            this.PrintWindowPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
