// Stand-in for Solvonex's component interfaces: IComponentBase (a collection's owner) and
// ISubControlBase (a window-less control drawn by its host).
using Solvonex.Classes;

namespace Solvonex.Interfaces
{
    public interface IComponentBase
    {
    }

    public interface ISubControlBase
    {
        void OnPaint(PaintArgs p);
    }
}
