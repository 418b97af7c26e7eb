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
   public class GetPerceptionStatusCompletedEventArgs : AsyncCompletedEventArgs
   {
      private Object[] results;
      internal GetPerceptionStatusCompletedEventArgs(Object[] results, Exception exception, Boolean cancelled, Object userState)
         : base(exception, cancelled, userState)
      {
         this.results = results;
      }
      /// <remarks/>
      public PerceptionStatus Result
      {
         get
         {
            this.RaiseExceptionIfNecessary();
            return ((PerceptionStatus)(this.results[0]));
         }
      }
   }
}
