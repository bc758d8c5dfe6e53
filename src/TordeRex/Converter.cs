using System.Text.Json;

namespace TordeRex
{
    /// <summary>
    /// Checks a server response before it is parsed.
    /// </summary>
    public static class Converter
    {
        // success is true when the text is a JSON value
        public static void ConverterDecode(string json, ref bool success)
        {
            success = false;
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            try
            {
                JsonDocument.Parse(json).Dispose();
                success = true;
            }
            catch (JsonException)
            {
                success = false;
            }
        }
    }
}
