/*
 * A selectable tile for one animation type, with a type key, a caption, an image and a checked
 * state. Type, Text and IsChecked are dependency properties, and the image is a part found in the
 * applied template. Actived is raised when the tile is clicked and when IsChecked turns true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BelraRio.Animations
{
    partial class AnimationTypeItemControl
    {
        public event EventHandler Actived;

        /// <summary>
        /// The default empty string means a tile built without a type has an empty key.
        /// </summary>
        public static DependencyProperty TypeProperty = DependencyProperty.Register("Type", typeof(string), typeof(AnimationTypeItemControl), new PropertyMetadata(string.Empty));

        public static DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(AnimationTypeItemControl), new PropertyMetadata(false));

        public static DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(AnimationTypeItemControl), new PropertyMetadata(string.Empty));

        public string Type
        {
            get
            {
                return (string)this.GetValue(TypeProperty);
            }
            set
            {
                this.SetValue(TypeProperty, value);
            }
        }

        public string Text
        {
            get
            {
                return (string)this.GetValue(TextProperty);
            }
            set
            {
                this.SetValue(TextProperty, value);
            }
        }

        public ImageSource ImageSource
        {
            get
            {
                // TypeImage is set only in OnInitialized, so using ImageSource before that throws
                // a null reference exception.
                return this.TypeImage.Source;
            }
            set
            {
                this.TypeImage.Source = value;
            }
        }

        public bool IsChecked
        {
            get
            {
                return (bool)this.GetValue(IsCheckedProperty);
            }
            set
            {
                // Skips equal values, so setting true twice raises Actived once, and setting false
                // raises nothing.
                if (this.IsChecked != value)
                {
                    this.SetValue(IsCheckedProperty, value);
                    if (value)
                    {
                        this.OnActived(this, EventArgs.Empty);
                    }
                } 
            }
        }

        private System.Windows.Controls.Image TypeImage
        {
            get;
            set;
        }

        public AnimationTypeItemControl()
        {
            InitializeComponent();
        }

        public AnimationTypeItemControl(string type)
            : this()
        {
            this.Type = type;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.ApplyTemplate();
            // Must follow ApplyTemplate, because FindName only finds parts of a template that has
            // been applied.
            TypeImage = Template.FindName("TypeImage", this) as Image;
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Raises Actived on every click without changing IsChecked; subscribers decide the
            // checked state.
            this.OnActived(this, EventArgs.Empty);
        }

        private void OnActived(object sender, EventArgs e)
        {
            if (this.Actived != null)
                this.Actived(sender,e);
        }
    }
}
