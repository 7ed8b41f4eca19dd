// Stand-in for Solvonex's typed item lists of a plot (data views, X axes, Y axes, channels).
using Solvonex.Interfaces;

namespace Solvonex.Classes
{
    public class PlotItemCollection<T> : CollectionBase
    {
        public PlotItemCollection(IComponentBase componentBase) : base(componentBase)
        {
        }

        public T this[int index]
        {
            get { return (T)InnerList[index]; }
        }

        public int Add(T value)
        {
            return InnerList.Add(value);
        }
    }
}
