using System;
using System.Collections.Generic;
using System.IO;

namespace selrovo.cn.BMSHelper
{
    /// <summary>
    /// INI 配置文件读写
    /// </summary>
    public static class IniConfigHelper
    {
        /// <summary>
        /// 写入 [section] key=value；路径中的 \ 按 / 处理，目录不存在时创建，失败返回 false
        /// </summary>
        public static bool WriteIniData(string section, string key, string value, string path)
        {
            try
            {
                path = path.Replace('\\', '/');
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
                string line = key + "=" + value;
                int i = lines.IndexOf("[" + section + "]");
                if (i < 0)
                {
                    lines.Add("[" + section + "]");
                    lines.Add(line);
                }
                else
                {
                    i++;
                    while (i < lines.Count && !lines[i].StartsWith("[") && !lines[i].StartsWith(key + "="))
                    {
                        i++;
                    }
                    if (i < lines.Count && lines[i].StartsWith(key + "="))
                    {
                        lines[i] = line;
                    }
                    else
                    {
                        lines.Insert(i, line);
                    }
                }
                File.WriteAllLines(path, lines);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
