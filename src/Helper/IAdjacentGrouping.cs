using System.Collections.Generic;

namespace SelreRen.Helper
{
    /// <summary>
    /// Marks a sequence whose GroupBy groups only runs of neighbouring items (see MovingExtensions).
    /// </summary>
    public interface IAdjacentGrouping<T> : IEnumerable<T>
    {
    }
}
