using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NNDatabase
{
    /// <summary>
    /// The items of one table of one database. Items stays null until UpdateCollection first
    /// loads the rows.
    /// </summary>
    public abstract class TableList<TTable, TModel, TItem>
        where TTable : Table<TModel>, new()
        where TModel : TableModel, new()
        where TItem : ITableItem<TModel>
    {
        protected TableList(DatabaseItem databaseItem)
        {
            Table = new TTable { Database = databaseItem };
        }

        public TTable Table { get; }

        public List<TItem> Items { get; private set; }

        /// <summary>
        /// The rows are read on a worker task; the items are built from them after the await.
        /// </summary>
        public async Task UpdateCollection()
        {
            var rows = await Task.Run(() => Table.GetItems());
            Items = rows.Select(row => (TItem)Activator.CreateInstance(typeof(TItem), row)).ToList();
        }

        public bool HasChanged => Items?.Any(x => x.HasChanged()) == true;

        public virtual void Apply()
        {
            foreach (var item in Items.Where(x => x.HasChanged()))
                Table.SetItem(item.GetItem());
        }

        public void SetItem(TModel model) => Table.SetItem(model);

        public abstract bool Exists(TModel model);

        public abstract void AddNew(TModel model);

        public abstract void DeleteItem(TItem value);
    }
}
