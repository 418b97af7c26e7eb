/*
 * Signature for handlers that receive status reports as StatusReportEventArgs.
 */
namespace SyroDor.LineSpeedMeter
{
    public delegate void StatusReportEventHandler(object sender, StatusReportEventArgs e);
}
