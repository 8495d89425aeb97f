/*
 * Returns the shared RiaContextBase.Current cast to RiaContext; the cast throws for another type.
 */
using System.Windows.Ria;

namespace SilverlightApplication1
{
    public sealed class RiaContext : RiaContextBase
    {
        public static RiaContext Current
        {
            get
            {
                return (RiaContext)RiaContextBase.Current;
            }
        }
    }
}
