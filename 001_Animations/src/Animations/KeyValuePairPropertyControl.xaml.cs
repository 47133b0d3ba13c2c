/*
 * Edits an animation property by choosing one value from a combo box of value/text pairs. Add
 * stores the value in each item's Tag and shows the text. Reading Parameters returns the selected
 * Tag. Writing Parameters picks the first item whose Tag matches any value parsed from the
 * parameter string. Changes made through the setter are silenced, so only user selections raise
 * ValueChanged.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BelraRio.Animations
{
    /// <summary>
    /// KeyValuePairPropertyControl.xaml 的交互逻辑
    /// </summary>
    public partial class KeyValuePairPropertyControl : UserControl, IAnimPropertyControl
    {
        /// <summary>
        /// Set only while the Parameters setter runs, so the SelectionChanged events it causes are
        /// ignored.
        /// </summary>
        private bool isSlient = false;

        /// <summary>
        /// 初始化键值对动画属性控件。
        /// </summary>
        public KeyValuePairPropertyControl()
        {
            InitializeComponent();
            ValueList.SelectionChanged += new SelectionChangedEventHandler(DirectionList_SelectionChanged);
        }

        #region IAnimPropertyControl 成员

        public System.Windows.FrameworkElement Content
        {
            get { return this; }
        }

        public string Parameters
        {
            get
            {
                if (ValueList.SelectedItem != null)
                    return (ValueList.SelectedItem as ComboBoxItem).Tag.ToString();
                return null;
            }
            set
            {
                isSlient = true;

                // Null clears the selection. Any other value, including an empty string, first
                // selects item 0, which stays selected if no Tag matches.
                if (value == null)
                    ValueList.SelectedIndex = -1;
                else ValueList.SelectedIndex = 0;

                if (!string.IsNullOrEmpty(value))
                {
                    IEnumerable<string> data = AnimationParas.GetValues(value);
                    foreach (ComboBoxItem item in ValueList.Items)
                    {
                        // Case-insensitive. Items are checked in list order, so with parsed values
                        // "Left" and "Up" and items ordered Up, Left, the Up item is selected.
                        if (data.Any(v => string.Compare(v, item.Tag.ToString(), true) == 0))
                        {
                            item.IsSelected = true;
                            break;
                        }
                    }
                }
                isSlient = false;
            }
        }

        public event EventHandler ValueChanged;

        public event EventHandler<PropertyInputedArgs> Inputed;

        #endregion

        #region 公开函数

        /// <summary>
        /// 添加一个键值对到数据列表中。
        /// </summary>
        /// <param name="value">指定要添加的键值对。</param>
        public void Add(string value, string text)
        {
            ComboBoxItem item = new ComboBoxItem();
            item.Content = text;
            item.Tag = value;
            ValueList.Items.Add(item);
        }

        /// <summary>
        /// 清空当前所有的数据列表。
        /// </summary>
        public void Clear()
        { ValueList.Items.Clear(); }

        #endregion

        #region 事件处理函数

        private void OnValueChange(object sender, EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(sender, e);
        }

        private void OnInputed(object sender, PropertyInputedArgs e)
        {
            if (Inputed != null)
                Inputed(sender, e);
        }

        #endregion

        #region 控件事件处理

        private void DirectionList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips notification for changes made by the Parameters setter.
            if (isSlient) return;

            OnValueChange(this, EventArgs.Empty);
        }

        #endregion
    }
}
