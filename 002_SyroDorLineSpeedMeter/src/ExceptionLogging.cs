/*
 * Records exceptions both in memory, for later collection, and in an appended Exceptions.txt in
 * the current directory, tracing each one as well.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using SyroDor.LineSpeedMeter.LsmServer;

namespace SyroDor.LineSpeedMeter
{
	class ExceptionLogging
	{
		static ExceptionLogging instance;
		List<ExceptionInfo> exceptionInfos = new List<ExceptionInfo>();

		ExceptionLogging()
		{
		}

		internal static ExceptionLogging Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ExceptionLogging();
				}
				return instance;
			}
		}

		internal void Log(Exception exp)
		{
			ExceptionInfo exceptionInfo = new ExceptionInfo();
			exceptionInfo.exception = exp.ToString();
			exceptionInfo.logTime = DateTime.UtcNow.Ticks;
			exceptionInfos.Add(exceptionInfo);
			Trace.WriteLine("Exception: " + exp.ToString());
			try
			{
				// Failures opening or writing the file are swallowed, so the in-memory record and
				// trace still stand.
				using (StreamWriter streamWriter = new StreamWriter(Path.Combine(Environment.CurrentDirectory, "Exceptions.txt"), true))
				{
					streamWriter.WriteLine(DateTime.Now.ToString("dd MMM yyyy HH:mm:ss.fff"));
					streamWriter.WriteLine(exp.ToString());
					streamWriter.WriteLine("---");
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns up to the newest exceptionCount entries and then clears the whole list, older
		/// ones included; with five stored and a count of 3, entries 2 to 4 come back and all five
		/// are dropped.
		/// </summary>
		internal ExceptionInfo[] GetLastExceptions(int exceptionCount)
		{
			ExceptionInfo[] exceptionInfosToReturn;
			if (exceptionInfos.Count >= exceptionCount)
			{
				exceptionInfosToReturn = exceptionInfos.GetRange(exceptionInfos.Count - exceptionCount, exceptionCount).ToArray();
			}
			else
			{
				exceptionInfosToReturn = exceptionInfos.ToArray();
			}
			exceptionInfos.Clear();
			return exceptionInfosToReturn;
		}
	}
}
