/*
 * Titled group that stacks animation type items; Items exposes the panel's child collection
 * directly, so callers add and remove children on it.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelraRio.Animations
{
    partial class AnimationTypeGroupControl
    {
        public AnimationTypeGroupControl()
        {
            InitializeComponent();
        }

        public string Title
        {
            get
            {
                return this.GroupName.Text;
            }
            set
            {
                this.GroupName.Text = value;
            }
        }

        public UIElementCollection Items
        {
            get
            {
                return this.TypeList.Children;
            }
        }
    }
}
