/*
 * Stand-in for the DevExpress WinForms controls (the library is not served here): only the types
 * and members the DevExpress updater calls, each a small subclass of or wrapper around the Windows
 * Forms control that does that work. The skin calls do nothing.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }

    public class TextOptions
    {
        readonly Label _label;

        internal TextOptions(Label label)
        {
            _label = label;
        }

        public HorzAlignment HAlignment
        {
            set
            {
                _label.TextAlign = value == HorzAlignment.Center ? ContentAlignment.MiddleCenter
                    : value == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            }
        }
    }

    public class AppearanceObject
    {
        internal AppearanceObject(Label label)
        {
            TextOptions = new TextOptions(label);
        }

        public TextOptions TextOptions { get; }
    }
}

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SimpleButton : Button
    {
    }

    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            Appearance = new Utils.AppearanceObject(this);
        }

        public Utils.AppearanceObject Appearance { get; }

        public LabelAutoSizeMode AutoSizeMode
        {
            set { AutoSize = value != LabelAutoSizeMode.None; }
        }
    }

    public class EditorProperties : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ProgressBarProperties : EditorProperties
    {
        readonly ProgressBar _bar;

        internal ProgressBarProperties(ProgressBar bar)
        {
            _bar = bar;
        }

        public int Maximum
        {
            get { return _bar.Maximum; }
            set { _bar.Maximum = value; }
        }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl()
        {
            Properties = new ProgressBarProperties(this);
        }

        public ProgressBarProperties Properties { get; }

        public object EditValue
        {
            get { return Value; }
            set { Value = System.Convert.ToInt32(value); }
        }
    }

    public class MemoProperties : EditorProperties
    {
        readonly TextBox _box;

        internal MemoProperties(TextBox box)
        {
            _box = box;
        }

        public ScrollBars ScrollBars
        {
            get { return _box.ScrollBars; }
            set { _box.ScrollBars = value; }
        }
    }

    // A wrapper, not a TextBox subclass: it has no AppendText of its own.
    public class MemoEdit : Control
    {
        readonly TextBox _box = new TextBox { Multiline = true, Dock = DockStyle.Fill };

        public MemoEdit()
        {
            Controls.Add(_box);
            Properties = new MemoProperties(_box);
        }

        public MemoProperties Properties { get; }

        public override string Text
        {
            get { return _box.Text; }
            set { _box.Text = value; }
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        /// <summary>
        /// Does nothing in this stub; DevExpress applies the named skin to its controls.
        /// </summary>
        public void SetSkinStyle(string skinName) { }
    }
}

namespace DevExpress.Skins
{
    public static class SkinManager
    {
        /// <summary>
        /// Does nothing in this stub; DevExpress turns on skinned title bars and borders for
        /// XtraForm windows.
        /// </summary>
        public static void EnableFormSkins() { }
    }
}

namespace DevExpress.UserSkins
{
    public static class BonusSkins
    {
        /// <summary>
        /// Does nothing in this stub; DevExpress registers its bonus skins so that SetSkinStyle can
        /// select them by name.
        /// </summary>
        public static void Register() { }
    }
}
