/*
 * Keeps one lazily created domain context and an observable list of MyTable entities for binding.
 * Reading Data starts a server load that fills the list when it completes. After that, adds and
 * removes on the list are copied into the context's entity set, and SubmitChanges sends those
 * edits to the server.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using WebApplication1;

namespace SilverlightApplication1
{
    public class MyDataContext
    {
        private MyDataBaseDomainContext _Context;

        public MyDataBaseDomainContext Context
        {
            get
            {
                if (this._Context == null)
                {
                    this._Context = new MyDataBaseDomainContext();
                }

                return this._Context;
            }
        }

        public void SubmitChanges()
        {
            this.Context.SubmitChanges();
        }


        private ObservableCollection<MyTable> _Data;

        public ObservableCollection<MyTable> Data
        {
            get
            {
                if (this._Data == null)
                {
                    // The empty list is returned at once and fills only when the asynchronous load
                    // completes.
                    this._Data = new ObservableCollection<MyTable>();

                    this.Context.Load(this.Context.GetMyTablesQuery()).Completed += (s, e) =>
                    {
                        this.Context.MyTables.ToList().ForEach(this._Data.Add);

                        // The handler is subscribed only after the copy, so loaded entities are
                        // not added to the context a second time.
                        this._Data.CollectionChanged += CollectionChanged;
                        // Data has been loaded. Proceed.
                    };
                }

                return this._Data;
            }
        }

        void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Only the first item of a change is mirrored, so the other items of a multi-item
                // add or remove are passed by.
                this.Context.MyTables.Add(e.NewItems.OfType<MyTable>().FirstOrDefault());
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                this.Context.MyTables.Remove(e.OldItems.OfType<MyTable>().FirstOrDefault());
            }
        }




    }
}
