using System;

namespace SyroDor.LineSpeedMeter
{
    /// <summary>
    /// Carries the status text a panel reports while it talks to the server, and whether the
    /// main window shows the wait cursor meanwhile.
    /// </summary>
    public class StatusReportEventArgs : EventArgs
    {
        private string text;
        private bool showHourglass;

        public StatusReportEventArgs(string text, bool showHourglass)
        {
            this.text = text;
            this.showHourglass = showHourglass;
        }

        public string Text
        {
            get { return text; }
        }

        public bool ShowHourglass
        {
            get { return showHourglass; }
        }
    }
}
