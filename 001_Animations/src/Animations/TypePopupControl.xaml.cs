/*
 * A popup that hosts animation type items: Add, Remove and Clear edit the children of ItemList,
 * which is defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelraRio.Animations
{
    /// <summary>
    /// TypePopupControl.xaml 的交互逻辑。
    /// 提供一个动画类型的Popup窗口。
    /// </summary>
    public partial class TypePopupControl : System.Windows.Controls.Primitives.Popup
    {

        /// <summary>
        /// 初始化窗体。
        /// </summary>
        public TypePopupControl()
        {
            // Builds the XAML content, including ItemList, which the other methods use.
            this.InitializeComponent();
        }

        /// <summary>
        /// 添加子项。
        /// </summary>
        internal void Add(UIElement element)
        {
            // An element still attached to another parent cannot be added here.
            this.ItemList.Children.Add(element);
        }

        /// <summary>
        /// 移除子项。
        /// </summary>
        internal void Remove(UIElement element)
        {
            this.ItemList.Children.Remove(element);
        }

        /// <summary>
        /// 清除所有子项
        /// </summary>
        internal void Clear()
        {
            this.ItemList.Children.Clear();
        }
    }
}
