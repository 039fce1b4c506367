/// <summary>
/// Compares two dot-separated version strings one numeric part at a time and returns the sign of
/// the first part that differs.
/// </summary>
public class AppVersion
{
    public const char SEPARATOR = '.';

    public static int Compare(string oldVersion, string newVersion)
    {
        var oldVersionParts = oldVersion.Split(SEPARATOR);
        var newVersionParts = newVersion.Split(SEPARATOR);

        // Loops to the longer part count, so a missing part counts as zero and "1.2" equals
        // "1.2.0".
        for (var i = 0; i < System.Math.Max(oldVersionParts.Length, newVersionParts.Length); ++i)
        {
            int oldVersionPart = 0;
            if (i < oldVersionParts.Length)
            {
                // A part that fails to parse, such as "beta", becomes zero.
                int.TryParse(oldVersionParts[i], out oldVersionPart);
            }

            int newVersionPart = 0;
            if (i < newVersionParts.Length)
            {
                int.TryParse(newVersionParts[i], out newVersionPart);
            }

            // Parts compare as numbers, not text, so "1.9" against "1.10" compares 9 with 10 and
            // gives a negative result.
            var compare = oldVersionPart.CompareTo(newVersionPart);
            if (compare != 0)
            {
                return compare;
            }
        }

        return 0;
    }
}
