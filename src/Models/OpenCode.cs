/*
 * A paged list of draws: total and current counts, then each draw's issue, draw time and code
 * string.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    public class OpenCode
    {
        public int total { get; set; }
        public int current { get; set; }

        public IEnumerable<Data> Data { get; set; }
    }

    public class Data
    {
        public string issue { get; set; }

        public DateTime lotterytime { get; set; }

        public string code { get; set; }
    }
}
