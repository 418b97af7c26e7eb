/*
 * Describes a program version as major, minor and build numbers plus the operating system and
 * culture, with ordering and comparison helpers that look only at the three numbers.
 * GetCurrentVersion fills it from the executing assembly and the current thread, and
 * GetCurrentVersionForLsmServer copies that into the server's own Version type for SOAP calls.
 */
using System;
using System.Reflection;
using System.Threading;

namespace SyroDor.LineSpeedMeter
{
	[Serializable]
	public class Version
	{
		string operatingSystem;

		int majorVersion;
		int minorVersion;
		int buildNumber;

		string culture;

		public string OperatingSystem
		{
			get { return operatingSystem; }
			set { operatingSystem = value; }
		}

		public int MajorVersion
		{
			get { return majorVersion; }
			set { majorVersion = value; }
		}

		public int MinorVersion
		{
			get { return minorVersion; }
			set { minorVersion = value; }
		}

		public int BuildNumber
		{
			get { return buildNumber; }
			set { buildNumber = value; }
		}

		public string Culture
		{
			get { return culture; }
			set { culture = value; }
		}

		public override int GetHashCode()
		{
			// Weights the numbers as major*10000 + minor*1000 + build, so 2.3.45 gives 23045; a
			// minor of 10 or more can collide, as 1.10.0 and 2.0.0 both give 20000.
			return this.MajorVersion * 10000 + this.MinorVersion * 1000 + this.BuildNumber;
		}

		public override bool Equals(object obj)
		{
			// Equality stays reference equality, so two separate objects for 2.3.45 are not Equal;
			// AreSame compares the numbers.
			return base.Equals (obj);
		}

		public override string ToString()
		{
			// The format string comes from resources and takes major, minor and build as arguments
			// 0, 1 and 2.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, VersionInfo.VersionRes.VersionString, this.MajorVersion, this.MinorVersion, this.BuildNumber);
		}

		public static bool AreSame(Version version1, Version version2)
		{
			// Operating system and culture play no part in the comparison.
			return (version1.BuildNumber == version2.BuildNumber) && (version1.MinorVersion == version2.MinorVersion) && (version1.MajorVersion == version2.MajorVersion);
		}

		public static bool AreNotSame(Version version1, Version version2)
		{
			return (version1.BuildNumber != version2.BuildNumber) || (version1.MinorVersion != version2.MinorVersion) || (version1.MajorVersion != version2.MajorVersion);
		}

		public static bool operator >(Version version1, Version version2)
		{

			// Compares major, then minor, then build, stopping at the first difference: 1.3.0 >
			// 1.2.9 is true, and equal versions give false here and from the < operator.
			if (version1.MajorVersion > version2.MajorVersion)
			{
				return true;
			}
			else if (version1.MajorVersion == version2.MajorVersion)
			{
				if (version1.MinorVersion > version2.MinorVersion)
				{
					return true;
				}
				else if (version1.MinorVersion == version2.MinorVersion)
				{
					if (version1.BuildNumber > version2.BuildNumber)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		public static bool operator <(Version version1, Version version2)
		{
			if (version1.MajorVersion < version2.MajorVersion)
			{
				return true;
			}
			else if (version1.MajorVersion == version2.MajorVersion)
			{
				if (version1.MinorVersion < version2.MinorVersion)
				{
					return true;
				}
				else if (version1.MinorVersion == version2.MinorVersion)
				{
					if (version1.BuildNumber < version2.BuildNumber)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the current version.
		/// </summary>
		public static Version GetCurrentVersion()
		{
			Version version = new Version();
			Assembly assembly = Assembly.GetExecutingAssembly();
			// Build is the third part of the assembly version; the OS string and culture name come
			// from the running process and thread.
			version.MajorVersion = assembly.GetName().Version.Major;
			version.MinorVersion = assembly.GetName().Version.Minor;
			version.BuildNumber = assembly.GetName().Version.Build;
			version.OperatingSystem = Environment.OSVersion.VersionString;
			version.Culture = Thread.CurrentThread.CurrentCulture.Name;
			return version;
		}

		public static LsmServer.Version GetCurrentVersionForLsmServer()
		{
			// Field-by-field copy into the server's Version type, so it reports the same assembly
			// version and environment.
			LsmServer.Version versionForLsmServer = new LsmServer.Version();
			Version version = GetCurrentVersion();
			versionForLsmServer.build = version.BuildNumber;
			versionForLsmServer.culture = version.Culture;
			versionForLsmServer.majorVersion = version.MajorVersion;
			versionForLsmServer.minorVersion = version.MinorVersion;
			versionForLsmServer.operatingSystem = version.OperatingSystem;
			return versionForLsmServer;
		}
	}
}
