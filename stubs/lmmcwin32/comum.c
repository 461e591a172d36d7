/* Stand-in for the maker's lmmcwin32.dll (not to be had here): UTF-16 <-> UTF-8 helpers. */
#include <stdlib.h>
#include <string.h>
#include "lmmc.h"

size_t wlen(const uint16_t *s)
{
	size_t n = 0;
	while (s && s[n]) n++;
	return n;
}

uint16_t *wdup(const uint16_t *s)
{
	size_t n = wlen(s);
	uint16_t *r = malloc((n + 1) * sizeof(uint16_t));
	if (n) memcpy(r, s, n * sizeof(uint16_t));
	r[n] = 0;
	return r;
}

uint16_t *u2w(const char *s)
{
	const unsigned char *p = (const unsigned char *)(s ? s : "");
	uint16_t *r = malloc((strlen((const char *)p) + 1) * sizeof(uint16_t)), *q = r;
	while (*p) {
		uint32_t c = *p++;
		int extra = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
		if (extra) c &= 0x3F >> extra;
		while (extra-- && (*p & 0xC0) == 0x80) c = (c << 6) | (*p++ & 0x3F);
		if (c >= 0x10000) {
			c -= 0x10000;
			*q++ = 0xD800 | (c >> 10);
			*q++ = 0xDC00 | (c & 0x3FF);
		} else
			*q++ = c;
	}
	*q = 0;
	return r;
}

char *w2u(const uint16_t *s)
{
	size_t n = wlen(s), i;
	char *r = malloc(n * 3 + 1), *q = r;
	for (i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		if (c < 0x80) *q++ = c;
		else if (c < 0x800) { *q++ = 0xC0 | (c >> 6); *q++ = 0x80 | (c & 0x3F); }
		else if (c < 0x10000) { *q++ = 0xE0 | (c >> 12); *q++ = 0x80 | ((c >> 6) & 0x3F); *q++ = 0x80 | (c & 0x3F); }
		else { *q++ = 0xF0 | (c >> 18); *q++ = 0x80 | ((c >> 12) & 0x3F); *q++ = 0x80 | ((c >> 6) & 0x3F); *q++ = 0x80 | (c & 0x3F); }
	}
	*q = 0;
	return r;
}

char *caminho(const uint16_t *s)
{
	char *r = w2u(s), *p;
	for (p = r; *p; p++)
		if (*p == '\\') *p = '/';
	return r;
}
