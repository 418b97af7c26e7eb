/*
 * Keeps a rolling on-disk history of speed test runs. SaveResults wraps the four result arrays in
 * a TestResults and serializes it with BinaryFormatter to a file in a common application data
 * folder, named from the current DateTime ticks. It then prunes older files down to the newest
 * ten. GetAllHistory parses each run's DateTime back out of the file names, and the Get*Results
 * methods load each run by that timestamp through a binder that limits which types may be
 * deserialized. The tick count in the file name is the only link between a save and a later load.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using SyroDor.LineSpeedMeter.LsmServer;

namespace SyroDor.LineSpeedMeter
{
    class DetailedAnalysis
    {
        /// <summary>
        /// Count of newest result files that DeleteAllBut leaves after each save; lowering it
        /// deletes more old runs on the next save.
        /// </summary>
        const int HistoryToKeep = 10;

        /// <summary>
        /// Saves first and prunes after, so the run just written counts toward the ten kept: with
        /// ten files already present the save makes eleven and the oldest is removed.
        /// </summary>
        public static void SaveResults(SpeedResult[] downloadResults, SpeedResult[] uploadResults, SpeedResult[] parallelDownloadResults, SpeedResult[] parallelUploadResults)
        {
            TestResults testResults = new TestResults(downloadResults, uploadResults, parallelDownloadResults, parallelUploadResults);
            Save(testResults);
            DeleteAllBut(HistoryToKeep);
        }
        
        private static TestResults Load(DateTime fileDate)
        {
            // Rebuilds the name from the same format and ticks that GetStoreFile used, so a
            // DateTime from GetAllHistory maps back to exactly one file.
            string filename = string.Format(Constants.ResultsFile, fileDate.Ticks);
            filename = Path.Combine(GetStorePath(), filename);

            if (!File.Exists(filename))
                return null;

            using (Stream openFileStream = File.Open(filename, FileMode.Open))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter deserializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // With this binder, any type outside ResultsBinder's allowed set throws
                // SerializationException, which is not caught here and reaches the caller of the
                // Get methods.
                deserializer.Binder = new ResultsBinder();
                return (TestResults)deserializer.Deserialize(openFileStream);
            }
        }

        private static void Save(TestResults testResults)
        {
            string filename = GetStoreFile();
            // FileMode.Create overwrites any existing file with the same tick count.
            using (Stream SaveFileStream = File.Open(filename, FileMode.Create))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                serializer.Serialize(SaveFileStream, testResults);
            }
        }

        internal static string GetStorePath()
        {
            string commonApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string path = Path.Combine(Constants.StoreRootDirectory, Constants.DetailedResultsSubDirectory);
            string filelocation = Path.Combine(commonApplicationData, path);


            if (!Directory.Exists(filelocation))
            {
                // Creating the folder here means every caller, including the read paths, gets a
                // folder that exists; CreateDirectory also makes any missing parent folders.
                Directory.CreateDirectory(filelocation);
            }
            return filelocation;
        }

        private static string GetStoreFile()
        {
            // The local current time in ticks names the file, e.g. 637000000000000000 ends up in
            // the name, and GetAllHistory later parses it back into a DateTime.
            return Path.Combine(GetStorePath(), string.Format(Constants.ResultsFile, System.DateTime.Now.Ticks));
        }

        public static void DeleteAllHistory()
        {
            try
            {
                // Removes the whole folder recursively and swallows any failure; the next
                // GetStorePath call recreates it empty.
                Directory.Delete(GetStorePath(), true);
            }
            catch
            {
            }
        }

        public static DateTime[] GetAllHistory()
        {
            string[] files = Directory.GetFiles(GetStorePath());
            // Sized for every file in the folder, but only the first tempFilesCounter slots get
            // filled; the loop below copies those into an array of exact size.
            DateTime[] tempDates = new DateTime[files.Length];
            int tempFilesCounter = 0;

            /*Remove any filenames which don't have the right structure or don't have a DateTime component which can be parsed*/
            for (int i = 0; i < tempDates.Length; i++)
            {
                // Skips names with no space in them; a name without the "Results <ticks>.dat"
                // shape fails the TryParse below instead.
                if (-1 == Path.GetFileName(files[i]).IndexOf(' '))
                    continue;
                string[] timestampSplit = Path.GetFileName(files[i]).Split(new char[] { ' ', '.' }); //{Results, 837465539568,dat}

                long fileTicks;
                // Takes the ticks from the part between the space and the first dot; a non-numeric
                // part is skipped and that file is not counted.
                if (long.TryParse(timestampSplit[1], out fileTicks))
                {
                    tempDates[tempFilesCounter] = new DateTime(fileTicks);
                    tempFilesCounter++;
                }
            }

            DateTime[] validDates = new DateTime[tempFilesCounter];
            for (int i = 0; i < tempFilesCounter; i++)
            {
                validDates[i] = tempDates[i];

            }
            return validDates;
        }

        private static void DeleteAllBut(int leaveRemaining)
        {
            DateTime[] allHistory = GetAllHistory();
            // The ascending sort puts the oldest runs first, which the deletion loop relies on.
            Array.Sort(allHistory);

            // With 13 runs and leaveRemaining 10 the loop deletes indices 0 to 2. With 10 or fewer
            // runs the bound is zero or negative, so nothing is deleted.
            for (int i = 0; i < allHistory.Length - leaveRemaining; i++)
            {
                string filename = string.Format(Constants.ResultsFile, allHistory[i].Ticks);
                filename = Path.Combine(GetStorePath(), filename);
                File.Delete(filename);
            }
        }

        #region Class ResultsBinder

        /// <summary>
        /// Limits what BinaryFormatter may create when reading results files and the data store
        /// back to this assembly's types, a few simple value types and the collections the store
        /// holds.
        /// </summary>
        internal sealed class ResultsBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing false makes an unresolvable name return null, so it falls through to the
                // SerializationException below.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && IsAllowed(type))
                    return type;
                throw new SerializationException("Unexpected type in results file: " + typeName);
            }

            /// <summary>
            /// Only the exact closed types listed pass: List&lt;int&gt; is allowed but
            /// List&lt;string&gt; is not, so storing a new collection type requires an entry here.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                // Strips array ranks, e.g. SpeedResult[][] is checked as SpeedResult, so an array
                // is allowed exactly when its element type is.
                while (type.IsArray)
                    type = type.GetElementType();

                // Covers SpeedResult, TestResults and every other type declared in this assembly.
                if (type.Assembly == typeof(DetailedAnalysis).Assembly)
                    return true;

                // An interface names only a member's declared type; no object of it can be made.
                return type.IsPrimitive || type.IsEnum || type.IsInterface || type == typeof(string) || type == typeof(DateTime)
                    || type == typeof(decimal) || type == typeof(TimeSpan) || type == typeof(Guid)
                    || type == typeof(System.Collections.Hashtable) || type == typeof(System.Collections.Generic.List<int>) || type == typeof(int?);
            }
        }

        #endregion

        #region Class TestResults

        /// <summary>
        /// BinaryFormatter stores the four private fields by name, not the properties, so renaming
        /// or retyping a field stops older result files from loading.
        /// </summary>
        [Serializable]
        private class TestResults
        {
            private SpeedResult[] downloadResults;
            private SpeedResult[] uploadResults;
            private SpeedResult[] parallelDownloadResults;
            private SpeedResult[] parallelUploadResults;
            public TestResults(SpeedResult[] downloadResults, SpeedResult[] uploadResults, SpeedResult[] parallelDownloadResults, SpeedResult[] parallelUploadResults)
            {
                this.downloadResults = downloadResults;
                this.uploadResults = uploadResults;
                this.parallelDownloadResults = parallelDownloadResults;
                this.parallelUploadResults = parallelUploadResults;
            }

            public SpeedResult[] DownloadResults
            {
                get { return downloadResults; }
                set { downloadResults = value; }
            }

            public SpeedResult[] UploadResults
            {
                get { return uploadResults; }
                set { uploadResults = value; }
            }

            public SpeedResult[] ParallelDownloadResults
            {
                get { return parallelDownloadResults; }
                set { parallelDownloadResults = value; }
            }

            public SpeedResult[] ParallelUploadResults
            {
                get { return parallelUploadResults; }
                set { parallelUploadResults = value; }
            }
        }

        #endregion

        #region Detaield Analysis Retrieval

        /// <summary>
        /// Get all the recorded results for all tests
        /// </summary>
        public static SpeedResult[][] GetDownloadResults()
        {
            // Runs come back in the order Directory.GetFiles lists them, not sorted by date. Index
            // i refers to the same run across the four Get methods only if the folder did not
            // change between calls.
            DateTime[] AllHistory = GetAllHistory();
            SpeedResult[][] allResults = new SpeedResult[AllHistory.Length][];
            for (int i = 0; i < AllHistory.Length; i++)
            {
                // Load can return null for a file removed since GetAllHistory ran, and that run's
                // entry is then null.
                TestResults record = Load(AllHistory[i]);
                allResults[i] = record == null ? null : record.DownloadResults;
            }

            return allResults;
        }

        /// <summary>
        /// Get all the recorded results for all tests
        /// </summary>
        public static SpeedResult[][] GetUploadResults()
        {
            DateTime[] AllHistory = GetAllHistory();
            SpeedResult[][] allResults = new SpeedResult[AllHistory.Length][];
            for (int i = 0; i < AllHistory.Length; i++)
            {
                TestResults record = Load(AllHistory[i]);
                // Same per-run loading as GetDownloadResults; each call reloads every file in full
                // and keeps only the upload array.
                allResults[i] = record == null ? null : record.UploadResults;
            }

            return allResults;
        }

        /// <summary>
        /// Get all the recorded results for all tests
        /// </summary>
        public static SpeedResult[][] GetParallelDownloadResults()
        {
            DateTime[] AllHistory = GetAllHistory();
            SpeedResult[][] allResults = new SpeedResult[AllHistory.Length][];
            for (int i = 0; i < AllHistory.Length; i++)
            {
                TestResults record = Load(AllHistory[i]);
                // Keeps only the parallel download array; a run whose file vanished gives a null
                // entry.
                allResults[i] = record == null ? null : record.ParallelDownloadResults;
            }

            return allResults;
        }

        /// <summary>
        /// Get all the recorded results for all tests
        /// </summary>
        public static SpeedResult[][] GetParallelUploadResults()
        {
            DateTime[] AllHistory = GetAllHistory();
            SpeedResult[][] allResults = new SpeedResult[AllHistory.Length][];
            for (int i = 0; i < AllHistory.Length; i++)
            {
                TestResults record = Load(AllHistory[i]);
                // Keeps only the parallel upload array, with the same null entry for a missing
                // file.
                allResults[i] = record == null ? null : record.ParallelUploadResults;
            }

            return allResults;
        }

        #endregion
    }
}
