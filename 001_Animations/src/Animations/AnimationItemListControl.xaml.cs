/*
 * Hosts the animation entries in a list view that allows extended multi-selection. Entries are
 * added, removed, moved and cleared here, and every selection change is passed on as
 * SelectItemChanged. Its scroll viewer is registered with the shared ElementRegistry service when
 * it initializes and unregistered in Destory, so Destory should be called when the list is
 * discarded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    partial class AnimationItemListControl
    {
        internal event EventHandler SelectItemChanged;

        public AnimationItemListControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns a snapshot array, so later changes to the list do not affect an already returned
        /// sequence; items of other types are skipped.
        /// </summary>
        internal IEnumerable<AnimationItemControl> Items
        {
            get {
                if (this.ItemsListView.Items.Count > 0)
                {
                    List<AnimationItemControl> items = new List<AnimationItemControl>();
                    foreach (var item in this.ItemsListView.Items)
                    {
                        if (item is AnimationItemControl)
                        {
                            items.Add(item as AnimationItemControl);
                        }
                    }
                    return items.ToArray();
                }
                return Enumerable.Empty<AnimationItemControl>();        
            }
        }

        internal IEnumerable<AnimationItemControl> SelectedItems
        {
            get
            {
                // Returns null rather than an empty sequence when nothing is selected, so callers
                // must check for null.
                if(this.ItemsListView.SelectedIndex!=-1)
                {
                    return this.ItemsListView.SelectedItems.Cast<AnimationItemControl>().ToArray();
                }
                return null;
            }
            set
            {
                // Replaces the whole selection; passing null just clears it.
                this.ItemsListView.SelectedItems.Clear();
                if (value != null)
                {
                    foreach (AnimationItemControl item in value)
                    {
                        this.ItemsListView.SelectedItems.Add(item);
                    }
                }
            }
        }

        internal void Destory()
        {
            Clear();
            ElementRegistry registry = Env.GetService<ElementRegistry>();
            // Undoes the registration made in ScrollViewer_Initialized.
            registry.UnRegister(this.ScrollViewer, this);
        }

        internal void Add(AnimationItemControl item)
        {
            this.ItemsListView.Items.Add(item);
            // Scrolls the new entry into view right after it is added.
            item.BringIntoView();
        }

        internal void Reomve(AnimationItemControl item)
        {
            this.ItemsListView.Items.Remove(item);
        }

        /// <summary>
        /// The offset is relative, and the target index is clamped to the list. Example with five
        /// items: an item at index 3 moved by +2 gives 5, which is clamped to 4; after removal four
        /// items remain, so inserting at 4 places it last.
        /// </summary>
        internal void Move(AnimationItemControl item, int offset)
        {
            if (this.ItemsListView.Items.Contains(item))
            {
                int index = this.ItemsListView.Items.IndexOf(item);
                index += offset;
                if (index < 0) 
                    index = 0;
                if (index >= this.ItemsListView.Items.Count - 1)
                    index = this.ItemsListView.Items.Count - 1;
                // Remove then Insert reorders the item in place; reselecting and focusing keep the
                // moved entry active.
                this.ItemsListView.Items.Remove(item);
                this.ItemsListView.Items.Insert(index, item);
                this.ItemsListView.SelectedItem = item;
                this.ItemsListView.Focus();
            }
        }

        internal void Clear()
        {
            foreach (AnimationItemControl item in this.ItemsListView.Items)
            {
                // Drops each entry's Tag reference before the entries leave the list.
                item.Tag = null;
            }
            this.ItemsListView.Items.Clear();
        }

        internal void FocusToList()
        {
            this.ItemsListView.Focus();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.ApplyTemplate();
            // Set after the template is applied; Extended allows Ctrl and Shift multi-selection.
            ItemsListView.SelectionMode = System.Windows.Controls.SelectionMode.Extended;
        }

        private void Items_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A press whose source is not an entry, such as empty list space, clears the
            // selection.
            if (!(e.Source is AnimationItemControl))
            {
                if (this.ItemsListView.SelectedItem != null)
                {
                    this.ItemsListView.SelectedItem = null;
                }
            }
        }

        private void Items_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnSelectItemChanged(this, EventArgs.Empty);
        }

        private void OnSelectItemChanged(object sender, EventArgs e)
        {
            if (this.SelectItemChanged != null)
            {
                this.SelectItemChanged(sender, e);
            }
        }

        private void ScrollViewer_Initialized(object sender, EventArgs e)
        {
            UIElement element = sender as UIElement;
            ElementRegistry registry = Env.GetService<ElementRegistry>();
            // Registers only once, even if the scroll viewer raises Initialized again.
            if (!registry.RegisteredElements.Contains(element))
            {
                registry.Register(element, this);
            }
        }
    }
}
