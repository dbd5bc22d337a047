/*
 * Stand-in for the native encryption library TSCRST32.dll, which both TSCrypto classes import and
 * which can't be had here. It is not the real algorithm: it does a real reversible transformation
 * (each byte mixed with a position-dependent key, then written as two hex digits), so its output
 * is plain ASCII. Both functions follow TSCrypto's two calls: with a null buffer they return the
 * length needed, then they fill a buffer of that capacity and return the same length.
 * Built with gcc by the test and example projects as TSCRST32.dll on non-Windows builds.
 */
#include <stddef.h>
#include <string.h>

static unsigned char key_at(size_t i)
{
    return (unsigned char)(0x5A + 7 * i + (i >> 8));
}

static int hex_value(char c)
{
    if (c >= '0' && c <= '9') return c - '0';
    if (c >= 'A' && c <= 'F') return c - 'A' + 10;
    if (c >= 'a' && c <= 'f') return c - 'a' + 10;
    return -1;
}

unsigned int TSCryptText(const char *text, char *cryptText)
{
    static const char digits[] = "0123456789ABCDEF";
    size_t length = text ? strlen(text) : 0;
    if (cryptText != NULL)
    {
        for (size_t i = 0; i < length; i++)
        {
            unsigned char b = (unsigned char)text[i] ^ key_at(i);
            cryptText[2 * i] = digits[b >> 4];
            cryptText[2 * i + 1] = digits[b & 0x0F];
        }
        cryptText[2 * length] = '\0';
    }
    return (unsigned int)(2 * length);
}

unsigned int TSDecryptText(const char *cryptText, unsigned int lenIn, char *text)
{
    size_t length = 0;
    if (cryptText != NULL)
    {
        size_t available = strlen(cryptText);
        length = (lenIn < available ? lenIn : available) / 2;
    }
    if (text != NULL)
    {
        for (size_t i = 0; i < length; i++)
        {
            int high = hex_value(cryptText[2 * i]), low = hex_value(cryptText[2 * i + 1]);
            if (high < 0 || low < 0)
            {
                length = i;
                break;
            }
            text[i] = (char)(((high << 4) | low) ^ key_at(i));
        }
        text[length] = '\0';
    }
    return (unsigned int)length;
}
