/*
 * Lists report kinds with explicit values from 0 to 4, where None is 0.
 */
namespace Launcher.ViewModels
{
    public enum ReportType
    {
        None = 0,
        SitRep = 1,
        SpotRep = 2,
        TechRep = 3,
        OpRep = 4
    }
}
