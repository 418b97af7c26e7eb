/*
 * Shows one survey question beside a drop-down list of its options in sorted order, and exposes
 * the metric and the picked option to its container.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyroDor.LineSpeedMeter.Controls
{
    /// <summary>
    /// One survey metric: its question and a choice of its options in display order.
    /// </summary>
    public class MetricControl : UserControl
    {
        /// <summary>
        /// Fixed height in pixels, applied in InitializeComponent.
        /// </summary>
        private const int ControlHeight = 40;

        private Metric metric;

        private Label lblQuestion;
        private ComboBox cboOptions;

        public MetricControl(Metric metric)
        {
            InitializeComponent();

            this.metric = metric;
            lblQuestion.Text = metric.Question;

            // The options are copied into a new collection before sorting, so the list order comes
            // from Option's ordering and Sort does not reorder metric.Options.
            OptionCollection options = new OptionCollection();
            options.AddRange(metric.Options);
            options.Sort();
            foreach (Option option in options)
            {
                cboOptions.Items.Add(option);
            }
        }

        public Metric Metric
        {
            get { return metric; }
        }

        /// <summary>
        /// The option the user picked, or null until one is picked.
        /// </summary>
        public Option SelectedOption
        {
            get { return (Option)cboOptions.SelectedItem; }
        }

        private void InitializeComponent()
        {
            lblQuestion = new Label();
            cboOptions = new ComboBox();
            SuspendLayout();
            //
            // lblQuestion
            //
            lblQuestion.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblQuestion.BackColor = Color.Transparent;
            lblQuestion.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblQuestion.Location = new Point(0, 3);
            lblQuestion.Name = "lblQuestion";
            lblQuestion.Size = new Size(254, 34);
            lblQuestion.TabIndex = 0;
            //
            // cboOptions
            //
            cboOptions.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cboOptions.DropDownStyle = ComboBoxStyle.DropDownList;
            cboOptions.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cboOptions.Location = new Point(260, 8);
            cboOptions.Name = "cboOptions";
            cboOptions.Size = new Size(157, 22);
            cboOptions.TabIndex = 1;
            //
            // MetricControl
            //
            BackColor = Color.Transparent;
            Controls.Add(cboOptions);
            Controls.Add(lblQuestion);
            Name = "MetricControl";
            Size = new Size(417, ControlHeight);
            ResumeLayout(false);
        }
    }
}
