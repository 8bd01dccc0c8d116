/*
 * Deletes registry records in list order and catches each record's exception, so one failure does
 * not stop the rest. After each record it raises Progress with the 1-based position, the list size
 * and any exception. It returns the number of records that failed.
 */
using System;
using System.Collections.Generic;

namespace VBA6Remover
{
    internal class RegistryCleaner
    {
        public class ProgressEventArgs : EventArgs
        {
            public int Progress { get; set; }
            public int Total { get; set; }
            public Exception Exception { get; set; }
        }

        public event EventHandler<ProgressEventArgs> Progress;

        public int Clean(IList<RegistryRecord> records)
        {
            int progress = 0;
            int missed = 0;
            foreach (RegistryRecord record in records)
            {
                Exception exception = null;
                try
                {
                    record.Delete();
                }
                catch (Exception ex)
                {
                    exception = ex;
                    ++missed;
                }
                // Also raised on failure, with the record as sender, so handlers can name the
                // failed entry.
                OnProgress(record, ++progress, records.Count, exception);
            }
            return missed;
        }

        private void OnProgress(RegistryRecord record, int progress, int total, Exception exception)
        {
            if (Progress != null)
            {
                Progress.Invoke(record, new ProgressEventArgs {Progress = progress, Total = total, Exception = exception});
            }
        }
    }
}
