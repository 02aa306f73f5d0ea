using Renvozo.Turin.Data;

namespace Renvozo.Turin.BLL
{
    /// <summary>
    /// Base of the managers. Each GetContext call gives a new context: callers dispose it in a
    /// using block, or leave it open for a deferred query they return.
    /// </summary>
    public abstract class EntityManager
    {
        protected EversenseHarmony GetContext()
        {
            return new EversenseHarmony();
        }
    }
}
