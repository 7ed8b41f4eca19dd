namespace Solvonex.Delegates
{
    /// <summary>
    /// Carries the object being docked, the group it joins and the dock list it goes into.
    /// </summary>
    public delegate void PlotLayoutAddDockObjectHandler(object sender, Solvonex.Classes.PlotLayoutBase value,
        Solvonex.Classes.PlotLayoutGroup parentGroup, Solvonex.Classes.PlotLayoutBaseCollection dockList);
}
