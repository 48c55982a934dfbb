/*
 * What TableList needs from an item: whether it changed, and its model.
 */
namespace NNDatabase
{
    public interface ITableItem<TModel>
    {
        bool HasChanged();

        TModel GetItem();
    }
}
