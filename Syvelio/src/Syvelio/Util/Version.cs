/*
 * Parses a dotted version string into three integer parts and compares versions through one
 * weighted number. The string form is rebuilt from the parsed parts, so setting curVersion
 * normalises it: "01.2" reads back as "1.2.0".
 */
using System;

namespace Syvelio.Util
{
    /// <summary>
    /// 版本号 "主版本.子版本.小版本"; 数字形式为 主*10000 + 子*100 + 小
    /// </summary>
    public class Version
    {
        public enum VersionState
        {
            Higher,
            Lower,
            Equal,
        }

        public int MainVersion { get; private set; }

        public int SubVersion { get; private set; }

        public int MiniVersion { get; private set; }

        public Version(string version)
        {
            curVersion = version;
        }

        public string curVersion
        {
            get
            {
                return ToString();
            }
            set
            {
                // Null becomes empty, so every part reads 0; any parts beyond the third are
                // ignored.
                var parts = (value ?? string.Empty).Trim().Split('.');
                MainVersion = Part(parts, 0);
                SubVersion = Part(parts, 1);
                MiniVersion = Part(parts, 2);
            }
        }

        private static int Part(string[] parts, int index)
        {
            int number;
            // A missing or non-numeric part becomes 0: "1.2" gives 1, 2, 0 and "1.x.3" gives 1, 0,
            // 3.
            return parts.Length > index && int.TryParse(parts[index], out number) ? number : 0;
        }

        public float ToNumber()
        {
            // For example, 1.2.3 gives 10000 + 200 + 3 = 10203. Ordering follows part-by-part
            // order only while SubVersion and MiniVersion stay in 0..99.
            return MainVersion * 10000 + SubVersion * 100 + MiniVersion;
        }

        public string ToNumberString()
        {
            return ((int)ToNumber()).ToString();
        }

        public VersionState CompareWith(Version other)
        {
            int result = ToNumber().CompareTo(other.ToNumber());
            return result > 0 ? VersionState.Higher : (result < 0 ? VersionState.Lower : VersionState.Equal);
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}", MainVersion, SubVersion, MiniVersion);
        }
    }
}
