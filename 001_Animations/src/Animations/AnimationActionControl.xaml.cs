/*
 * Edits one animation action: how it is triggered, its duration, its sound and its repeat mode,
 * plus a panel that hosts a property editor. Three combo boxes are filled through the Add methods,
 * and each item keeps its display text as Content and its stored value as Tag. The string
 * properties read and write those Tag values, and the sound comes from a nested sound control.
 * Each selection or sound change is raised again as AnimActionChanged, with a change type and the
 * new value, so one subscriber can update the model.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BelraRio.Controls;

namespace BelraRio.Animations
{
    partial class AnimationActionControl
    {
        /// <summary>
        /// Raised with this control as sender; the args carry which setting changed and its current
        /// string value, which is empty when nothing is selected.
        /// </summary>
        public event EventHandler<AnimDataChangeEventArgs> AnimActionChanged;

        public AnimationActionControl()
        {
            InitializeComponent();
        }

        internal string AnimFireway
        {
            get
            {
                if (this.AnimFirewayList.SelectedItem != null)
                {
                    // Items added through AddItemToCombox always carry a string Tag, so this cast
                    // holds for them.
                    return (string)( this.AnimFirewayList.SelectedItem as ComboBoxItem).Tag;
                }
                return string.Empty;
            }
            set
            {
                SetComboxSelectItem(this.AnimFirewayList, value);
            }
        }

        internal string AnimDuration
        {
            get
            {
                if (this.AnimDurationList.SelectedItem != null)
                {
                    return (string)(this.AnimDurationList.SelectedItem as ComboBoxItem).Tag;
                }
                return string.Empty;
            }
            set
            {
                SetComboxSelectItem(this.AnimDurationList, value);
            }
        }

        internal string Sound
        {
            get
            {
                // Returns the enum member name, which the setter below parses back.
                return this.AnimSoundsControl.Sound.ToString();
            }
            set
            {
                // Null or empty maps to Sounds.无, so clearing the value never throws.
                if (string.IsNullOrEmpty(value))
                {
                    this.AnimSoundsControl.Sound = Sounds.无;
                }
                else
                {
                    // Enum.Parse here is case-sensitive and throws ArgumentException for a name
                    // that is not a Sounds member.
                    this.AnimSoundsControl.Sound = (Sounds)Enum.Parse(typeof(Sounds), value);
                }
            }
        }

        internal string RepeatMode
        {
            get
            {
                if (this.AnimRepetModeList.SelectedItem != null)
                {
                    return (this.AnimRepetModeList.SelectedItem as ComboBoxItem).Tag.ToString();
                }
                return string.Empty;
            }
            set
            {
                SetComboxSelectItem(this.AnimRepetModeList, value);
            }

        }

        internal void AddFireWay(string text, string way)
        {
            AddItemToCombox(this.AnimFirewayList, text, way);
        }

        internal void AddDuration(string text,string dur)
        {
           AddItemToCombox(this.AnimDurationList, text, dur);
        }

        internal void AddRepeatMode(string text,string mode)
        {
            AddItemToCombox(this.AnimRepetModeList, text, mode);
        }

        /// <summary>
        /// Appends in call order, so item positions depend on the order of the Add calls;
        /// ResetDefault selects by position.
        /// </summary>
        private void AddItemToCombox(ComboBox combox, string content, string tag)
        {
            ComboBoxItem item = new ComboBoxItem();
            item.Content = content;
            item.Tag = tag;
            combox.Items.Add(item);
        }

        internal void AttachPropertyControl(UIElement element)
        {
            // A null element is ignored and leaves the current editor in place; otherwise the
            // panel holds only the new one.
            if (element != null)
            {
                this.PropertyPanel.Children.Clear();
                this.PropertyPanel.Children.Add(element);
            }
        }

        /// <summary>
        /// Expects the lists to be filled already; the duration list needs at least three items for
        /// index 2 to point at one.
        /// </summary>
        internal void ResetDefault()
        {
            this.AnimFirewayList.SelectedIndex = 0;
            this.AnimDurationList.SelectedIndex = 2;
            this.AnimSoundsControl.Sound = Sounds.无;
            this.AnimRepetModeList.SelectedIndex = 0;

        }

        private void SetComboxSelectItem(ComboBox combox, string value)
        {
            // Clearing first means an empty or unmatched value leaves no item selected, and the
            // getters then return an empty string.
            combox.SelectedIndex = -1;
            if (!string.IsNullOrEmpty(value))
            {
                foreach (ComboBoxItem item in combox.Items)
                {
                    // Ordinal-free, culture-sensitive and case-sensitive match; the first matching
                    // Tag wins, and an item with a null Tag would throw here.
                    if (string.Compare(item.Tag.ToString(), value) == 0)
                    {
                        combox.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Forces the template to be applied so that its parts exist before any property is
            // read.
            ApplyTemplate();
        }

        private void AnimFirewayList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            OnAnimActionChanged(this, new AnimDataChangeEventArgs(AnimDataChangeType.Firway, this.AnimFireway));
        }

        private void AnimDurationList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            OnAnimActionChanged(this, new AnimDataChangeEventArgs(AnimDataChangeType.Duration, this.AnimDuration));
        }

        private void AnimSoundsControl_SoundChanged(object sender, EventArgs e)
        {
            OnAnimActionChanged(this, new AnimDataChangeEventArgs(AnimDataChangeType.Sound, this.Sound));
        }

        private void AnimRepetModeList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            OnAnimActionChanged(this, new AnimDataChangeEventArgs(AnimDataChangeType.Repeat, this.RepeatMode));
        }

        /// <summary>
        /// Copies nothing; subscribers get the same args instance that the handler built.
        /// </summary>
        private void OnAnimActionChanged(object sender,AnimDataChangeEventArgs e)
        {
            if (this.AnimActionChanged != null)
                this.AnimActionChanged(sender, e);
        }
    }
}
