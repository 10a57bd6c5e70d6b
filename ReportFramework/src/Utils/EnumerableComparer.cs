using System;
using System.Collections;
using System.Collections.Generic;

namespace ReportFramework.Utils
{
    /// <summary>
    /// Classe di utilita' per il confronto di oggetti di tipo IEnumerable
    /// verra' utilizzato il comparator fornito al costruttore, oppure per default solo su oggetti primitivi.
    /// </summary>
    /// <typeparam name="T">Tipo di oggetto</typeparam>
    public class EnumerableComparer<T> : IComparer<IEnumerable<T>>
    {
        IComparer<T> comp;

        public EnumerableComparer()
        {
            this.comp = Comparer<T>.Default;
        }

        public EnumerableComparer(IComparer<T> comparer)
        {
            this.comp = comparer;
        }

        public int Compare(IEnumerable<T> x, IEnumerable<T> y)
        {
            using (IEnumerator<T> e1 = x.GetEnumerator())
            using (IEnumerator<T> e2 = y.GetEnumerator())
                while (true)
                {
                    Boolean b1 = e1.MoveNext();
                    Boolean b2 = e2.MoveNext();
                    if (!b1 && !b2) return 0;
                    if (!b1) return -1;
                    if (!b2) return 1;

                    int c = this.comp.Compare(e1.Current, e2.Current);
                    if (c != 0) return c;
                }
        }

    }
}
