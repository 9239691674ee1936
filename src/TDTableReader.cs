using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Reads a CSV table from Resources: a header line, then one row a line.
    /// </summary>
    public static class TDTableReader
    {
        public static List<T> Read<T>(string path, Func<string[], T> parse)
        {
            var lines = Resources.Load<TextAsset>(path).text.Split('\n').Skip(1);
            return lines.Where(p => p.Trim().Length > 0).Select(p => parse(p.Trim().Split(','))).ToList();
        }
    }
}
