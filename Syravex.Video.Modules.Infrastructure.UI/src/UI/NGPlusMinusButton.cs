/*
 * An image button of fixed size 52 x 32 that holds two 10 x 10 NGImageButtons, a plus at the left
 * edge and a minus at the right, both centered vertically. It exposes them as PlusButton and
 * MinusButton so that callers can wire their events.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.UI
{
    public class NGPlusMinusButton : Syravex.Video.Modules.Infrastructure.Interface.UI.NGImageButton
    {
        private IContainer components;

        /// <summary>
        /// Passes null for all three image names to the base constructor.
        /// </summary>
        public NGPlusMinusButton()
            : this(null, null, null)
        {

        }

        public NGPlusMinusButton(string defaultImageName, string hoverImage, string disabledImage):base(defaultImageName, hoverImage,disabledImage)
        {
            InitializeComponent();
            // Must come before the child buttons are added, because their positions are computed
            // from this Width and Height.
            Size = new Size(52, 32);
            m_PressedButton = true;
            AddPlusButton();
            AddMinusButton();
        }

        private void AddPlusButton()
        {
            m_PlusButton  = new Interface.UI.NGImageButton("PTZPlus.png", "PTZPlus_Hover.png", "PTZPlus_Disabled.png");
           
            m_PlusButton.Size = new Size(10, 10);
            Controls.Add(m_PlusButton);
            int x = 1;
            // For a height of 32 this gives (32 - 10) / 2 = 11.
            int y = (Height - m_PlusButton.Height)/2;
            m_PlusButton.Location = new Point(x,y);
            // Turns off the pressed border on the child button.
            m_PlusButton.DrawPressedBorder = false;
        }

        private void AddMinusButton()
        {
            m_MinusButton = new Interface.UI.NGImageButton("PTZMinus.png", "PTZMinus_Hover.png", "PTZMinus_Disabled.png");
            m_MinusButton.Size = new Size(10, 10);
            Controls.Add(m_MinusButton);
            // For a width of 52 this gives 52 - 10 - 1 = 41, which leaves the same 1-pixel margin
            // the plus button has at x = 1.
            int x = Width - m_MinusButton.Width-1;
            int y = (Height - m_MinusButton.Height) / 2;
            m_MinusButton.Location = new Point(x,y);
            m_MinusButton.DrawPressedBorder = false;
        }

        /// <summary>
        /// Reads and writes the inherited field directly, without a repaint.
        /// </summary>
        public bool PressedButton
        {
            get
            {
                return m_PressedButton;
            }
            set
            {
                m_PressedButton = value;
            }
        }

        public Interface.UI.NGImageButton PlusButton
        {
            get {return m_PlusButton;}
        }

        public Interface.UI.NGImageButton MinusButton
        {
            get { return m_MinusButton; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        /// <summary>
        /// Both buttons are placed once in the constructor; nothing in this class moves them if the
        /// control is resized later.
        /// </summary>
        private Interface.UI.NGImageButton m_PlusButton;
        private Interface.UI.NGImageButton m_MinusButton; 
    }
}
