namespace SyroDor.LineSpeedMeter.LsmServer {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void ConfirmProfileConfirmationCompletedEventHandler(object sender, ConfirmProfileConfirmationCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void ConfirmationPeriodicConnectionProfileCompletedEventHandler(object sender, ConfirmationPeriodicConnectionProfileCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void AcknowledgedMessageCompletedEventHandler(object sender, AcknowledgedMessageCompletedEventArgs e);
}
