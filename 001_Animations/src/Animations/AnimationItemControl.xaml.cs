/*
 * Shows one entry of the animation list. Index, Title, TriggerSource and Target read and write the
 * Content of named child controls, so setting them updates what is shown. Type, Duration, Sound,
 * Parameter, RepeatMode and Event are plain stored strings that keep the entry's settings without
 * displaying them.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BelraRio.Animations
{
    partial class AnimationItemControl
    {
        public AnimationItemControl()
        {
            InitializeComponent();
        }

        internal int Index
        {
            get
            {
                // Unboxes Content as an int, so this throws before Index has been set or if
                // Content holds any other type.
                return (int)IndexControl.Content;
            }
            set
            {
                IndexControl.Content = value;
            }
        }

        internal object Title
        {
            get
            {
                return TypeControl.Content;
            }
            set
            {
                TypeControl.Content = value;
            }
        }

        internal object TriggerSource
        {
            get
            {
                return EventControl.Content;
            }
            set
            {
                EventControl.Content = value;
            }
        }

        internal object Target
        {
            get
            {
                return TargetControl.Content;
            }
            set
            {
                TargetControl.Content = value;
            }
        }

        /// <summary>
        /// This and the following auto-properties only store values; changing them does not change
        /// anything on screen.
        /// </summary>
        internal string Type 
        { 
            get;
            set; 
        }

        internal string Duration
        {
            get;
            set;
        }

        internal string Sound
        {
            get;
            set;
        }

        internal string Parameter
        {
            get;
            set;
        }

        internal string RepeatMode
        {
            get;
            set;
        }

        internal string Event
        {
            get;
            set;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Applies the template during initialization so the named content controls are ready.
            this.ApplyTemplate();
        }
    }
}
