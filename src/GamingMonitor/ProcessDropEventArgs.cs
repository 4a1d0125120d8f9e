/*
 * Carries the details of a drop that reorders an item within an ObservableCollection: the
 * collection, the dragged item, its old and new positions, and the effects the drag allows. Every
 * value is fixed at construction except Effects, which a handler sets to report the result of the
 * drop.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace GamingMonitor
{
    /// <summary>
    /// The class constraint limits items to reference types.
    /// </summary>
    public class ProcessDropEventArgs<ItemType> : EventArgs
        where ItemType : class
    {
        
        ObservableCollection<ItemType> itemsSource;
        
        ItemType dataItem;
        
        int oldIndex;
        int newIndex;
        
        DragDropEffects allowedEffects;
        
        /// <summary>
        /// Not set by the constructor, so it starts as DragDropEffects.None until a handler assigns
        /// it.
        /// </summary>
        DragDropEffects effects;

        /// <summary>
        /// Internal, so only code in the same assembly can create these arguments.
        /// </summary>
        internal ProcessDropEventArgs(
            ObservableCollection<ItemType> itemsSource, ItemType dataItem,
            int oldIndex, int newIndex , DragDropEffects allowedEffects)
        {
            this.itemsSource = itemsSource;
            
            this.dataItem = dataItem;
            
            this.oldIndex = oldIndex;
            this.newIndex = newIndex;
            
            this.allowedEffects = allowedEffects;
        }

        public ObservableCollection<ItemType> ItemsSource
        {
            get { return this.itemsSource; }
        }

        public ItemType DataItem
        {
            get { return this.dataItem; }
        }

        public int OldIndex
        {
            get { return this.oldIndex; }
        }

        public int NewIndex
        {
            get { return this.newIndex; }
        }

        public DragDropEffects AllowedEffects
        {
            get { return this.allowedEffects; }
        }

        public DragDropEffects Effects
        {
            get { return this.effects; }
            set { this.effects = value; }
        }
    }
}
