using System.Collections.Generic;
using System.Data;

namespace FT.GenericBL
{
    /// <summary>
    /// Answer of a business layer call: its status, its data and its messages
    /// </summary>
    public class GenericResponse
    {
        public bool ResponseStatus { get; set; }
        public DataSet ResponseDataset { get; set; }
        public List<string> Messages { get; } = new List<string>();
    }
}
