using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace IXDELOR.ERV.Web.Utils
{
    /// <summary>
    /// Reads a DataTables server-side request from the query string (draw, start, length, the
    /// ordered column's data name and direction, and every custom_* filter) and, once
    /// InitializeResult has run, serializes as the DataTables reply.
    /// </summary>
    public class DataTablesHelper
    {
        public int Draw { get; }

        public int RecordsTotal { get; private set; }

        public int RecordsFiltered { get; private set; }

        public IEnumerable Data { get; private set; }

        [JsonIgnore]
        public int Start { get; }

        [JsonIgnore]
        public int Length { get; }

        [JsonIgnore]
        public string OrderField { get; }

        [JsonIgnore]
        public bool OrderByDescending { get; }

        /// <summary>
        /// The custom_* filters by their full key, as an ExpandoObject.
        /// </summary>
        [JsonIgnore]
        public dynamic Model { get; }

        public DataTablesHelper(IQueryCollection query)
        {
            Draw = ReadInt(query, "draw");
            Start = ReadInt(query, "start");
            Length = ReadInt(query, "length");

            var orderColumn = query["order[0][column]"].ToString();
            OrderField = query[$"columns[{orderColumn}][data]"].ToString();
            OrderByDescending = query["order[0][dir]"].ToString() == "desc";

            var model = (IDictionary<string, object>)new ExpandoObject();
            foreach (var pair in query)
            {
                if (pair.Key.StartsWith("custom_"))
                {
                    model[pair.Key] = pair.Value.ToString();
                }
            }

            Model = model;
        }

        public void InitializeResult(IEnumerable data, int recordsFiltered, int recordsTotal)
        {
            Data = data;
            RecordsFiltered = recordsFiltered;
            RecordsTotal = recordsTotal;
        }

        private static int ReadInt(IQueryCollection query, string key)
        {
            return int.TryParse(query[key].ToString(), out var value) ? value : 0;
        }
    }
}
