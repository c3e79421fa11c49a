using System.Collections.Generic;

// A CSV table of IdBased rows, in file order, that can also be looked up by Id.
public class IdBasedList<T> : List<T> where T : IdBased
{
    public T Last
    {
        get { return Count > 0 ? this[Count - 1] : null; }
    }

    /// <summary>
    /// Linear search in file order: the first matching row, or null when no row has the id.
    /// </summary>
    public T Find(int id)
    {
        for (int i = 0; i < Count; i++)
        {
            if (this[i].Id == id)
                return this[i];
        }
        return null;
    }

    public T Get(int id)
    {
        return Find(id);
    }
}
