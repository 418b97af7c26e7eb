namespace SyroDor.LineSpeedMeter.LsmServer
{
   using System;
   using System.CodeDom.Compiler;
   using System.Diagnostics;
   using System.ComponentModel;

   /// <remarks/>
   [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
   [DebuggerStepThroughAttribute()]
   [DesignerCategoryAttribute("code")]
   public class GetSpeedStatusCompletedEventArgs : AsyncCompletedEventArgs
   {
      private Object[] results;
      internal GetSpeedStatusCompletedEventArgs(Object[] results, Exception exception, Boolean cancelled, Object userState)
         : base(exception, cancelled, userState)
      {
         this.results = results;
      }
      /// <remarks/>
      public TestingParameters Result
      {
         get
         {
            this.RaiseExceptionIfNecessary();
            return ((TestingParameters)(this.results[0]));
         }
      }
   }

   /// <remarks/>
   [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
   [DebuggerStepThroughAttribute()]
   [DesignerCategoryAttribute("code")]
   public class DisableTestingCompletedEventArgs : AsyncCompletedEventArgs
   {
      private Object[] results;
      internal DisableTestingCompletedEventArgs(Object[] results, Exception exception, Boolean cancelled, Object userState)
         : base(exception, cancelled, userState)
      {
         this.results = results;
      }
      /// <remarks/>
      public Boolean Result
      {
         get
         {
            this.RaiseExceptionIfNecessary();
            return ((Boolean)(this.results[0]));
         }
      }
   }

   /// <remarks/>
   [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
   [DebuggerStepThroughAttribute()]
   [DesignerCategoryAttribute("code")]
   public class ConfirmProfileConfirmationCompletedEventArgs : AsyncCompletedEventArgs
   {
      private Object[] results;
      internal ConfirmProfileConfirmationCompletedEventArgs(Object[] results, Exception exception, Boolean cancelled, Object userState)
         : base(exception, cancelled, userState)
      {
         this.results = results;
      }
      /// <remarks/>
      public Boolean Result
      {
         get
         {
            this.RaiseExceptionIfNecessary();
            return ((Boolean)(this.results[0]));
         }
      }
   }

   /// <remarks/>
   [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
   [DebuggerStepThroughAttribute()]
   [DesignerCategoryAttribute("code")]
   public class DelayGettingNewVersionCompletedEventArgs : AsyncCompletedEventArgs
   {
      private Object[] results;
      internal DelayGettingNewVersionCompletedEventArgs(Object[] results, Exception exception, Boolean cancelled, Object userState)
         : base(exception, cancelled, userState)
      {
         this.results = results;
      }
      /// <remarks/>
      public Boolean Result
      {
         get
         {
            this.RaiseExceptionIfNecessary();
            return ((Boolean)(this.results[0]));
         }
      }
   }

   /// <remarks/>
   [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
   [DebuggerStepThroughAttribute()]
   [DesignerCategoryAttribute("code")]
   public class ConfirmationPeriodicConnectionProfileCompletedEventArgs : AsyncCompletedEventArgs
   {
      private Object[] results;
      internal ConfirmationPeriodicConnectionProfileCompletedEventArgs(Object[] results, Exception exception, Boolean cancelled, Object userState)
         : base(exception, cancelled, userState)
      {
         this.results = results;
      }
      /// <remarks/>
      public Boolean Result
      {
         get
         {
            this.RaiseExceptionIfNecessary();
            return ((Boolean)(this.results[0]));
         }
      }
   }

   /// <remarks/>
   [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
   [DebuggerStepThroughAttribute()]
   [DesignerCategoryAttribute("code")]
   public class AcknowledgedMessageCompletedEventArgs : AsyncCompletedEventArgs
   {
      private Object[] results;
      internal AcknowledgedMessageCompletedEventArgs(Object[] results, Exception exception, Boolean cancelled, Object userState)
         : base(exception, cancelled, userState)
      {
         this.results = results;
      }
      /// <remarks/>
      public Boolean Result
      {
         get
         {
            this.RaiseExceptionIfNecessary();
            return ((Boolean)(this.results[0]));
         }
      }
   }

   /// <remarks/>
   [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
   [DebuggerStepThroughAttribute()]
   [DesignerCategoryAttribute("code")]
   public class SendFeedbackCompletedEventArgs : AsyncCompletedEventArgs
   {
      private Object[] results;
      internal SendFeedbackCompletedEventArgs(Object[] results, Exception exception, Boolean cancelled, Object userState)
         : base(exception, cancelled, userState)
      {
         this.results = results;
      }
      /// <remarks/>
      public Boolean Result
      {
         get
         {
            this.RaiseExceptionIfNecessary();
            return ((Boolean)(this.results[0]));
         }
      }
   }

   /// <remarks/>
   [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
   [DebuggerStepThroughAttribute()]
   [DesignerCategoryAttribute("code")]
   public class DetailedAnalysisCompletedEventArgs : AsyncCompletedEventArgs
   {
      private Object[] results;
      internal DetailedAnalysisCompletedEventArgs(Object[] results, Exception exception, Boolean cancelled, Object userState)
         : base(exception, cancelled, userState)
      {
         this.results = results;
      }
      /// <remarks/>
      public Boolean Result
      {
         get
         {
            this.RaiseExceptionIfNecessary();
            return ((Boolean)(this.results[0]));
         }
      }
   }
}
