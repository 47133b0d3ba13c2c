/*
 * Property editor that gets a path from outside. A click raises Inputed with a request named
 * "path" and listens on that request's ResultChanged. When a result arrives it is stored as
 * Parameters and ValueChanged is raised.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BelraRio.Animations
{
    partial class PathPropertyControl : IAnimPropertyControl
    {
        public event EventHandler ValueChanged;
        public event EventHandler<PropertyInputedArgs> Inputed;

        public PathPropertyControl()
        {
            InitializeComponent();
            // The button label comes from the SR string lookup.
            GetPath.Content = SR.Get("Text.DrawPath");
        }

        public new System.Windows.FrameworkElement Content
        {
            get { return this; }
        }

        public string Parameters
        {
            get;
            set;
        }

        public void Add(string value, string text)
        {
          
        }

        public void Clear()
        {
            
        }

        private void OnValueChange(object sender, EventArgs e)
        {
            if (this.ValueChanged != null)
                this.ValueChanged(sender, e);
        }

        private void OnInputed(object sender, PropertyInputedArgs e)
        {
            if (this.Inputed != null)
                this.Inputed(sender, e);
        }

        private void GetPath_Click(object sender, RoutedEventArgs e)
        {
            PropertyInputedArgs args = new PropertyInputedArgs("path");
            // Subscribing before raising Inputed lets a handler that sets its result at once still
            // reach this control.
            args.ResultChanged += new EventHandler(Argument_ResultChanged);
            this.OnInputed(this, args);
        }

        private void Argument_ResultChanged(object sender, EventArgs e)
        {
            // The sender is expected to be the request object itself, whose Result becomes the new
            // parameter string.
            PropertyInputedArgs args = sender as PropertyInputedArgs;
            this.Parameters = args.Result;
            this.OnValueChange(this, EventArgs.Empty);
        }
    }
}
