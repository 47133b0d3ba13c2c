/*
 * Hosts a type picker, an action editor and an item list, and relays their events outward as its
 * own Added, Modified, Removed, Started, Stopped and selection events, so a host listens to one
 * control. When the list selection changes, Update copies the values the selected items share into
 * the editors while the isSlient flag is set, so the action-change callbacks this causes are not
 * reported as edits. Add, Remove and Move forward to the list and then renumber every item from 1.
 * The constructor's event wiring is undone by Destory, which also clears the types and calls the
 * list's own Destory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace BelraRio.Animations
{
    /// <summary>
    /// PadControl.xaml 的交互逻辑
    /// </summary>
    public partial class PadControl : UserControl
    {

        #region Variables

        /// <summary>
        /// 用于确定对条目的修改是否被其方法触发
        /// </summary>
        private bool isSlient = false;

        #endregion



        #region Events

        /// <summary>
        /// 添加条目
        /// </summary>
        internal event EventHandler Added;

        /// <summary>
        /// 更改条目
        /// </summary>
        internal event EventHandler<AnimDataChangeEventArgs> Modified;

        /// <summary>
        /// 删除条目
        /// </summary>
        internal event EventHandler Removed;

        /// <summary>
        /// 按钮触发播放
        /// </summary>
        internal event EventHandler Started;

        /// <summary>
        /// 按钮触发停止
        /// </summary>
        internal event EventHandler Stopped;

        /// <summary>
        /// 动画类型选中发生变化
        /// </summary>
        internal event EventHandler SelectedTypeChanged;

        /// <summary>
        /// 动画条目选中发生变化
        /// </summary>
        internal event EventHandler SelectedAnimationChanged;

        /// <summary>
        /// 在动画列表中点击后触发
        /// </summary>
        internal event EventHandler ListActived;

        #endregion



        #region Life cycle

        /// <summary>
        /// Wires child-control events to the relay handlers; Destory removes the same five
        /// subscriptions, so a new subscription here needs a matching removal there.
        /// </summary>
        public PadControl()
        {
            this.InitializeComponent();
            this.UpButton.Content = SR.Get("Text.Up");
            this.DownButton.Content = SR.Get("Text.Down");
            this.Delete.Content = SR.Get("Text.Delete");
            this.Start.Content = SR.Get("Text.Start");
            this.Stop.Content = SR.Get("Text.Stop");
            this.AnimationTypes.SelectTypeChanged += new EventHandler(AnimationTypes_SelectTypeChanged);
            this.AnimationTypes.Fired += new EventHandler(AnimationTypes_Fired);
            this.AnimationAction.AnimActionChanged += new EventHandler<AnimDataChangeEventArgs>(Action_AnimActionChanged);
            this.AnimationList.SelectItemChanged += new EventHandler(AnimationList_SelectItemChanged);
            this.AnimationList.PreviewMouseDown += new MouseButtonEventHandler(AnimationList_PreviewMouseDown);
        }



        /// <summary>
        /// Shared with the type picker: in modify mode a confirmed type raises Modified carrying
        /// the type instead of Added (see AnimationTypes_Fired).
        /// </summary>
        internal bool IsModifyMode
        {
            get { return AnimationTypes.IsModifyMode; }
            set { AnimationTypes.IsModifyMode = value; }
        }

        /// <summary>
        /// Enables or disables the type picker and the action editor together.
        /// </summary>
        internal bool CanOperate
        {
            get { return AnimationTypes.CanOperate; }
            set
            {
                AnimationTypes.CanOperate = value;
                AnimationAction.IsEnabled = value;
            }
        }

        /// <summary>
        /// Besides enabling, dims the button to 0.6 opacity when disabled and restores full opacity
        /// when enabled; the up and down buttons below follow the same rule.
        /// </summary>
        internal bool IsDeleteEnabled
        {
            get { return Delete.IsEnabled; }
            set
            {
                Delete.IsEnabled = value;
                if (!Delete.IsEnabled)
                {
                    Delete.Opacity = 0.6;
                }
                else
                {
                    Delete.Opacity = 1;
                }
            }
        }

        internal bool IsUpEnabled
        {
            get { return UpButton.IsEnabled; }
            set
            {
                UpButton.IsEnabled = value;
                if (!UpButton.IsEnabled)
                {
                    UpButton.Opacity = 0.6;
                }
                else
                {
                    UpButton.Opacity = 1;
                }
            }
        }

        internal bool IsDownEnabled
        {
            get { return DownButton.IsEnabled; }
            set
            {
                DownButton.IsEnabled = value;
                if (!DownButton.IsEnabled)
                {
                    DownButton.Opacity = 0.6;
                }
                else
                {
                    DownButton.Opacity = 1;
                }
            }
        }

        internal bool IsStartEnabled
        {
            get { return Start.IsEnabled; }
            set { Start.IsEnabled = value; }
        }

        internal bool IsStopEnabled
        {
            get { return Stop.IsEnabled; }
            set { Stop.IsEnabled = value; }
        }

        internal string SelectedType
        {
            get { return AnimationTypes.SelectedType; }
            set { AnimationTypes.SelectedType = value; }
        }

        /// <summary>
        /// Playing status is held only as the info grid's visibility; false uses Hidden rather than
        /// Collapsed, so the grid keeps its layout space.
        /// </summary>
        internal bool IsPlayingStatus
        {
            get { return InfoGrid.Visibility == Visibility.Visible; }
            set { InfoGrid.Visibility = value ? Visibility.Visible : Visibility.Hidden; }
        }

        internal string SelectedFireway
        {
            get { return AnimationAction.AnimFireway; }
        }

        internal string SelectedDuration
        {
            get { return AnimationAction.AnimDuration; }
        }

        internal string SelectSound
        {
            get { return AnimationAction.Sound; }
        }

        internal string SelectRepeatMode
        {
            get { return AnimationAction.RepeatMode; }
        }

        internal IEnumerable<AnimationItemControl> AnimItems
        {
            get { return AnimationList.Items; }
        }

        /// <summary>
        /// Returns a new list of the selected items in ascending Index order, whatever order the
        /// list reports them in, or null when the list has no selection collection; the setter
        /// passes the value straight to the list.
        /// </summary>
        internal IEnumerable<AnimationItemControl> SelectAnimItem
        {
            get
            {
                if (AnimationList.SelectedItems != null)
                {
                    List<AnimationItemControl> list = AnimationList.SelectedItems.ToList();
                    list.Sort(new Comparison<AnimationItemControl>((a1, a2) =>
                    {
                        // Three-way comparison of Index; e.g. items with indices 3 and 1 compare
                        // as 1, so the item with index 1 sorts first.
                        return a1.Index == a2.Index ? 0 :
                               a1.Index > a2.Index ? 1 : -1;
                    }));
                    return list;
                }
                return null;
            }
            set { AnimationList.SelectedItems = value; }
        }

        #endregion



        #region PubMethods

        /// <summary>
        /// Each removal builds a delegate for the same handler and target as in the constructor,
        /// which delegate equality matches, so the original subscriptions are detached.
        /// </summary>
        internal void Destory()
        {
            AnimationTypes.SelectTypeChanged -= new EventHandler(AnimationTypes_SelectTypeChanged);
            AnimationTypes.Fired -= new EventHandler(AnimationTypes_Fired);
            AnimationAction.AnimActionChanged -= new EventHandler<AnimDataChangeEventArgs>(Action_AnimActionChanged);
            AnimationList.SelectItemChanged -= new EventHandler(AnimationList_SelectItemChanged);
            AnimationList.PreviewMouseDown -= new MouseButtonEventHandler(AnimationList_PreviewMouseDown);
            ClearType();
            AnimationList.Destory();
        }

        /// <summary>
        /// Indexes are recomputed after each add so positions stay numbered 1..n in list order.
        /// </summary>
        internal void Add(AnimationItemControl item)
        {
            AnimationList.Add(item);
            UpdateIndex();
        }

        internal void Remove(AnimationItemControl item)
        {
            AnimationList.Reomve(item);
            UpdateIndex();
        }

        /// <summary>
        /// No renumbering follows here, unlike Add, Remove and Move.
        /// </summary>
        internal void Clear()
        {
            AnimationList.Clear();
        }

        internal void AddType(string group, string type, string text, ImageSource thumbnail)
        {
            AnimationTypes.AddType(group, type, text, thumbnail);
        }

        internal void RemoveType(string type)
        {
            AnimationTypes.RemoveType(type);
        }

        internal void ClearType()
        {
            AnimationTypes.ClearType();
        }


        /// <summary>
        /// The offset is handed to the list unchanged; the up and down buttons send "-1" and "1" as
        /// their Modified values.
        /// </summary>
        internal void Move(AnimationItemControl control, int offset)
        {
            AnimationList.Move(control, offset);
            UpdateIndex();
        }

        /// <summary>
        /// The editor's AddDuration takes the display text first and the value second, the reverse
        /// of this method's parameters; AddRepeat and AddFireway swap their arguments the same way.
        /// </summary>
        internal void AddDuration(string dur, string text)
        {
            AnimationAction.AddDuration(text, dur);
        }

        internal void AddRepeat(string mode, string text)
        {
            AnimationAction.AddRepeatMode(text, mode);
        }

        internal void AddFireway(string way, string text)
        {
            AnimationAction.AddFireWay(text, way);
        }

        internal void AttachPropertyControl(UIElement element)
        {
            AnimationAction.AttachPropertyControl(element);
        }

        /// <summary>
        /// For each field, if every selected item holds the same value that value is shown,
        /// otherwise the field is set to empty; e.g. two items of the same type with durations "1"
        /// and "2" show the type but an empty duration. isSlient stays true throughout, so any
        /// action-change callbacks these writes cause are ignored.
        /// </summary>
        internal void Update()
        {
            isSlient = true;
            var itor = AnimationList.SelectedItems;
            if (itor != null)
            {
                // The first selected item supplies the value shown whenever all the selected items
                // agree.
                AnimationItemControl iic = AnimationList.SelectedItems.First();
                AnimationTypes.SelectedType = DecideItemEqual(itor, (i1, i2) => i1.Type == i2.Type)
                                            ? iic.Type : string.Empty;
                AnimationAction.AnimDuration = DecideItemEqual(itor, (i1, i2) => i1.Duration == i2.Duration)
                                             ? iic.Duration : string.Empty;
                AnimationAction.AnimFireway = DecideItemEqual(itor, (i1, i2) => i1.Event == i2.Event)
                                            ? iic.Event : string.Empty;
                AnimationAction.Sound = DecideItemEqual(itor, (i1, i2) => i1.Sound == i2.Sound)
                                      ? iic.Sound : string.Empty;
                AnimationAction.RepeatMode = DecideItemEqual(itor, (i1, i2) => i1.RepeatMode == i2.RepeatMode)
                                           ? iic.RepeatMode : string.Empty;
            }
            else
            {
                // With no selection collection the editor returns to its defaults, still under the
                // silent flag.
                AnimationAction.ResetDefault();
            }
            isSlient = false;
        }

        /// <summary>
        /// Applies the caller's choice of silence only for the reset, then restores the previous
        /// flag, so a call made while Update is running keeps Update's suppression.
        /// </summary>
        internal void ResetAction(bool silent)
        {
            bool temp = isSlient;
            isSlient = silent;
            AnimationAction.ResetDefault();
            isSlient = temp;
        }

        internal void FocusToList()
        {
            AnimationList.FocusToList();
        }

        #endregion



        #region PrivateMethods

        /// <summary>
        /// 在条目中动画被改动时重新编号
        /// </summary>
        private void UpdateIndex()
        {
            // Numbering starts at 1, so the first item in list order gets Index 1 and the last
            // gets the item count.
            int index = 1;
            foreach (AnimationItemControl iic in AnimationList.Items)
            {
                iic.Index = index++;
            }
        }

        /// <summary>
        /// True only when the sequence is non-empty and compareFunc holds between its first item
        /// and every item, the first included; null or empty gives false, which Update turns into
        /// an empty field.
        /// </summary>
        private bool DecideItemEqual(IEnumerable<AnimationItemControl> items, Func<AnimationItemControl, AnimationItemControl, bool> compareFunc)
        {
            if (items != null && items.Count() > 0)
            {
                var first = items.FirstOrDefault();
                foreach (AnimationItemControl iic in items)
                {
                    if (!compareFunc(first, iic))
                        return false;
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// These On* helpers raise their event only when it has subscribers, passing the given
        /// sender and args through unchanged.
        /// </summary>
        private void OnAdded(object sender, EventArgs e)
        {
            if (Added != null)
            {
                Added(sender, e);
            }
        }

        private void OnModified(object sender, AnimDataChangeEventArgs e)
        {
            if (Modified != null)
            {
                Modified(sender, e);
            }
        }

        private void OnRemoved(object sender, EventArgs e)
        {
            if (Removed != null)
            {
                Removed(sender, e);
            }
        }

        private void OnStrated(object sender, EventArgs e)
        {
            if (Started != null)
                Started(sender, e);
        }

        private void OnStopped(object sender, EventArgs e)
        {
            if (Stopped != null)
                Stopped(sender, e);
        }

        private void OnSelectedTypeChanged(object sender, EventArgs e)
        {
            if (SelectedTypeChanged != null)
            {
                SelectedTypeChanged(sender, e);
            }
        }

        private void OnSelectedAnimationChanged(object sender, EventArgs e)
        {
            if (SelectedAnimationChanged != null)
            {
                SelectedAnimationChanged(sender, e);
            }
        }

        private void OnListActived(object sender, EventArgs e)
        {
            if (ListActived != null)
            {
                ListActived(sender, e);
            }
        }

        #endregion



        #region EventHandlers

        /// <summary>
        /// 点击开始按钮
        /// </summary>
        private void Start_Click(object sender, RoutedEventArgs e)
        {
            OnStrated(this, EventArgs.Empty);
        }

        /// <summary>
        /// 点击停止按钮
        /// </summary>
        private void Stop_Click(object sender, RoutedEventArgs e)
        {
            OnStopped(this, EventArgs.Empty);
        }

        /// <summary>
        /// 动画类型选择发生变化
        /// </summary>
        private void AnimationTypes_SelectTypeChanged(object sender, EventArgs e)
        {
            OnSelectedTypeChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// 动画条目选择发生变化
        /// </summary>
        private void AnimationList_SelectItemChanged(object sender, EventArgs e)
        {
            // Update runs before the event, so SelectedAnimationChanged handlers that read
            // SelectedDuration and the other editor values already see the new selection's values.
            Update();
            OnSelectedAnimationChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// 动画条目下移
        /// </summary>
        private void DownButton_Click(object sender, RoutedEventArgs e)
        {
            // The change value travels as a string: "1" for down here and "-1" for up.
            OnModified(this, new AnimDataChangeEventArgs(AnimDataChangeType.Down, "1"));
        }

        /// <summary>
        /// 动画条目上移
        /// </summary>
        private void UpButton_Click(object sender, RoutedEventArgs e)
        {
            OnModified(this, new AnimDataChangeEventArgs(AnimDataChangeType.Up, "-1"));
        }

        /// <summary>
        /// 删除动画条目
        /// </summary>
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            // Removed is raised only when at least one item is selected; this method removes
            // nothing itself and only signals.
            if (AnimationList.SelectedItems != null && AnimationList.SelectedItems.Count() > 0)
            {
                OnRemoved(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 动画动作发生变化
        /// </summary>
        private void Action_AnimActionChanged(object sender, AnimDataChangeEventArgs e)
        {
            // Editor changes are forwarded only when not silenced and at least one item is
            // selected, so edits made with nothing selected go nowhere.
            if (!isSlient && AnimationList.SelectedItems != null && AnimationList.SelectedItems.Count() > 0)
            {
                OnModified(this, e);
            }
        }

        /// <summary>
        /// 触发动画的确认事件
        /// </summary>
        private void AnimationTypes_Fired(object sender, EventArgs e)
        {
            // A confirmed type becomes a type change for the selection in modify mode and a new
            // item otherwise; only Added receives the picker's original event args.
            if (IsModifyMode)
            {
                OnModified(this, new AnimDataChangeEventArgs(AnimDataChangeType.Type, SelectedType));
            }
            else
            {
                OnAdded(this, e);
            }
        }

        /// <summary>
        /// 在条目中通过点击触发对应事件
        /// </summary>
        private void AnimationList_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Subscribed to the tunnelling preview event, so ListActived fires on any mouse press
            // inside the list before the list's children handle it.
            OnListActived(this, EventArgs.Empty);
        }

        #endregion

    }
}
