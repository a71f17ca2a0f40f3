/*
 * A typed log message, stamped with local time when the object is created.
 */
using System;

namespace Models
{
    public class ExecutionHistory
    {
        public string Type { get; set; }
        public string Message { get; set; }

        public DateTime DateTime { get; set; } = DateTime.Now;
    }
}
