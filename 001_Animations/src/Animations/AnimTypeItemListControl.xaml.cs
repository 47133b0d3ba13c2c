/*
 * Shows animation types as thumbnail items in titled groups inside a popup that the action button
 * opens, and treats the one checked item as the selected type. AddType creates groups as needed
 * and connects each item's Actived event to TypeControl_Actived. Activating an item makes it the
 * selection; if the popup was open, it also closes the popup and raises Fired. SelectedType is not
 * stored: every read scans all groups. ControlHelper turns a resource bitmap into a WPF
 * ImageSource by re-encoding it as PNG.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BelraRio.Animations
{
    /// <summary>
    /// AnimTypeItemListControl.xaml 的交互逻辑
    /// </summary>
    public partial class AnimTypeItemListControl : UserControl
    {
        /// <summary>
        /// Keyed by group title. Each group control is also added to TypePopup, and ClearType
        /// empties both together.
        /// </summary>
        private Dictionary<string, AnimationTypeGroupControl> groups;
        private bool isModifyMode = false;

        /// <summary>
        /// 动画类型项目列表。
        /// </summary>
        public AnimTypeItemListControl()
        {
            InitializeComponent();

            groups = new Dictionary<string, AnimationTypeGroupControl>();
            TypePopup.PlacementTarget = ActionButton;
            // Assigns through the property rather than the field, so the button label is set and
            // the selection is cleared during construction.
            IsModifyMode = false;
        }

        #region 公开属性

        /// <summary>
        /// 获取或设置当前已选中的动画类型。
        /// </summary>
        public string SelectedType
        {
            get
            {
                // Returns the type of the first checked item in dictionary enumeration order.
                // Returns an empty string when nothing is checked or no groups exist.
                foreach (var key in groups.Keys)
                    foreach (AnimationTypeItemControl item in groups[key].Items)
                    {
                        if (item.IsChecked)
                            return item.Type;
                    }
                return string.Empty;
            }
            set
            {
                // Captured before the loop so that SelectTypeChanged is raised only when the
                // resulting selection actually differs.
                string oldValue = SelectedType;

                foreach (var key in groups.Keys)
                    foreach (AnimationTypeItemControl item in groups[key].Items)
                    {
                        // Detaching around the IsChecked write stops any Actived the item raises
                        // from calling back into this setter.
                        item.Actived -= new EventHandler(TypeControl_Actived);
                        // Every non-matching item is unchecked, so assigning string.Empty or an
                        // unknown type clears the selection. The comparison is case-sensitive.
                        item.IsChecked = string.Compare(item.Type, value) == 0;
                        item.Actived += new EventHandler(TypeControl_Actived);
                    }

                if (oldValue != SelectedType)
                    OnSelectTypeChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 获取或设置是否是修改模式。
        /// </summary>
        public bool IsModifyMode
        {
            get { return isModifyMode; }
            set
            {
                isModifyMode = value;
                OnIsModifyModeChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 获取或设置能否操作。
        /// </summary>
        public bool CanOperate
        {
            get { return ActionButton.IsEnabled; }
            set
            {
                ActionButton.IsEnabled = value;
                Arrow.Opacity = value ? 1.0 : 0.0;
            }
        }

        #endregion

        #region 事件定义

        /// <summary>
        /// 当选中动画类型改变时引发的事件。
        /// </summary>
        public event EventHandler SelectTypeChanged;

        /// <summary>
        /// 当触发动画时引发的事件。
        /// </summary>
        public event EventHandler Fired;

        #endregion

        #region 公开函数

        #region 动画类型项管理

        /// <summary>
        /// 添加一个动画类型项到列表中。
        /// </summary>
        /// <param name="group">指定动画类型项所属的分组。</param>
        /// <param name="type">指定动画类型。</param>
        /// <param name="text">指定动画类型文本。</param>
        /// <param name="thumbnail">指定动画类型缩略图。</param>
        internal void AddType(string group, string type, string text, ImageSource thumbnail)
        {
            AnimationTypeGroupControl gc = null;
            // The first item with an unknown group title creates the group control and registers
            // it in the popup; later items with that title reuse it.
            if (!groups.TryGetValue(group, out gc))
            {
                gc = new AnimationTypeGroupControl();
                gc.Title = group;
                groups.Add(group, gc);
                TypePopup.Add(gc);
            }

            AnimationTypeItemControl itemControl = new AnimationTypeItemControl(type);
            itemControl.ImageSource = thumbnail;
            itemControl.ToolTip = text;
            itemControl.Text = text;
            gc.Items.Add(itemControl);
            // Subscribed once per item; RemoveType and ClearType detach it again.
            itemControl.Actived += new EventHandler(TypeControl_Actived);
        }

        /// <summary>
        /// 移除指定动画类型的动画类型项。
        /// </summary>
        /// <param name="type">指定动画类型。</param>
        internal void RemoveType(string type)
        {
            // Removes at most one matching item per group. The break leaves the inner enumeration
            // immediately after Remove changes the collection. Empty groups stay in the dictionary
            // and the popup.
            foreach (var key in groups.Keys)
            {
                foreach (AnimationTypeItemControl item in groups[key].Items)
                {
                    if (string.Compare(item.Type, type) == 0)
                    {
                        item.Actived -= new EventHandler(TypeControl_Actived);
                        // Drops the thumbnail reference before the item leaves the group.
                        item.ImageSource = null;
                        groups[key].Items.Remove(item);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 清空当前所有的动画类型项。
        /// </summary>
        internal void ClearType()
        {
            // Afterwards SelectedType reads empty, but SelectTypeChanged is not raised.
            foreach (var key in groups.Keys)
            {
                foreach (AnimationTypeItemControl item in groups[key].Items)
                {
                    item.ImageSource = null;
                    item.Actived -= new EventHandler(TypeControl_Actived);
                }

                groups[key].Items.Clear();
            }
            groups.Clear();
            TypePopup.Clear();
        }

        #endregion

        #endregion

        #region 事件处理函数

        private void OnSelectTypeChanged(object sender, EventArgs e)
        {
            if (SelectTypeChanged != null)
                SelectTypeChanged(sender, e);
        }

        private void OnFired(object sender, EventArgs e)
        {
            if (Fired != null)
                Fired(sender, e);
        }

        private void OnIsModifyModeChanged(object sender, EventArgs e)
        {
            ActionButton.Content = IsModifyMode ? SR.Get("Text.ModifyEffect") : SR.Get("Text.AddEffect");
            // Switching mode always clears the selection; SelectTypeChanged fires only if
            // something was selected.
            SelectedType = string.Empty;
        }

        #endregion

        #region 控件事件处理

        private void ActionButton_Click(object sender, RoutedEventArgs e)
        {
            TypePopup.IsOpen = true;
        }

        private void TypeControl_Actived(object sender, EventArgs e)
        {
            // Activation while the popup is closed only updates the selection. Fired is raised
            // only when the popup was open at the time.
            SelectedType = (sender as AnimationTypeItemControl).Type;

            if (TypePopup.IsOpen)
            {
                TypePopup.IsOpen = false;
                OnFired(this, EventArgs.Empty);
            }
        }

        #endregion
    }

    #region 控件静态类

    /// <summary>
    /// 控制扩展类。
    /// </summary>
    static class ControlHelper
    {
        /// <summary>
        /// 获取指定键的图像对象。
        /// </summary>
        /// <param name="name">指定资源键。</param>
        /// <returns>返回指定键的图像对象。</returns>
        public static ImageSource GetImage(string name)
        {
            BitmapImage imageSource = null;

            // Returns null when the resource is missing or is not a System.Drawing.Bitmap. The
            // bitmap is disposed once it has been copied.
            using (Bitmap bmp = SR.Reader.GetObject(name) as System.Drawing.Bitmap)
            {
                if (bmp != null)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        bmp.Save(ms, ImageFormat.Png);
                        ms.Position = 0;
                        imageSource = new BitmapImage();
                        imageSource.BeginInit();
                        // OnLoad makes EndInit decode the whole stream, so the image stays usable
                        // after the MemoryStream is disposed at the end of the using block.
                        imageSource.CacheOption = BitmapCacheOption.OnLoad;
                        imageSource.StreamSource = ms;
                        imageSource.EndInit();
                    }
                }
            }
            return imageSource;
        }
    }

    #endregion
}
