// Stand-in for the host editor's Controls assembly: the few controls that the add-in's XAML uses.
using System;
using System.Windows.Controls;

namespace BelraRio.Controls
{
    /// <summary>A section title.</summary>
    public class Title : ContentControl
    {
    }

    /// <summary>The sounds that an animation can play when it starts.</summary>
    public enum Sounds
    {
        无,
        鼓掌,
        风铃,
        照相机,
        打字机
    }

    /// <summary>Picks one of the Sounds.</summary>
    public class SoundsControl : ComboBox
    {
        public event EventHandler SoundChanged;

        public SoundsControl()
        {
            ItemsSource = Enum.GetValues(typeof(Sounds));
            SelectedIndex = 0;
            SelectionChanged += (sender, e) => SoundChanged?.Invoke(this, EventArgs.Empty);
        }

        public Sounds Sound
        {
            get { return SelectedItem == null ? Sounds.无 : (Sounds)SelectedItem; }
            set { SelectedItem = value; }
        }
    }
}
