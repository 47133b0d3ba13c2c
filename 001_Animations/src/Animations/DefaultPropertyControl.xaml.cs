/*
 * Fallback property editor for animations that take no parameters. It returns itself as Content,
 * Add and Clear do nothing, and Parameters is plain storage.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BelraRio.Animations
{
    partial class DefaultPropertyControl : IAnimPropertyControl
    {
        public event EventHandler ValueChanged;

        public event EventHandler<PropertyInputedArgs> Inputed;

        public DefaultPropertyControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides the inherited Content with the control itself, which is the element hosts attach.
        /// </summary>
        public new System.Windows.FrameworkElement Content
        {
            get { return this; }
        }

        public string Parameters
        {
            get;
            set;
        }

        /// <summary>
        /// Does nothing, since this editor has no choices to list.
        /// </summary>
        public void Add(string value, string text)
        {
        }

        public void Clear()
        {
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            if(this.ValueChanged!=null)
                this.ValueChanged(sender, e);
        }

        private void OnInputed(object sender,PropertyInputedArgs e)
        {
            if (this.Inputed != null)
                this.Inputed(sender, e);
        }
    }
}
