using System;

namespace SelreRen
{
    /// <summary>
    /// An exception that carries the QuarazoErrors code to answer with.
    /// </summary>
    public class QuarazoException : Exception
    {
        public QuarazoErrors Error { get; set; }
    }
}
