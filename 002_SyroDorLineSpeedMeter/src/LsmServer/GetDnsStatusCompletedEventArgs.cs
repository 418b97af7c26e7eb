namespace SyroDor.LineSpeedMeter.LsmServer
{
   using System;
   using System.CodeDom.Compiler;
   using System.Diagnostics;
   using System.Web.Services;
   using System.Web.Services.Protocols;
   using System.ComponentModel;

   /// <remarks/>
   [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
   [DebuggerStepThroughAttribute()]
   [DesignerCategoryAttribute("code")]
   public class GetDnsStatusCompletedEventArgs : AsyncCompletedEventArgs
   {
      private Object[] results;
      internal GetDnsStatusCompletedEventArgs(Object[] results, Exception exception, Boolean cancelled, Object userState)
         : base(exception, cancelled, userState)
      {
         this.results = results;
      }
      /// <remarks/>
      public DnsStatus Result
      {
         get
         {
            this.RaiseExceptionIfNecessary();
            return ((DnsStatus)(this.results[0]));
         }
      }
   }
}
