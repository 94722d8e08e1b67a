/*
 * Two link formats: clear text (0) and hash-encrypted (1).
 */
namespace SytaVik.AspNet
{
    public enum LinkFormat : int { ClearText = 0, HashEncrypt = 1 }
}
