namespace NNDatabase
{
    /// <summary>
    /// Base of every model stored by a Table: the row's serial ID.
    /// </summary>
    public class TableModel
    {
        public int ID { get; set; }
    }
}
