/* Stand-in for the maker's lmmcwin32.dll (not to be had here): the functions behind ralraro.Utils.
 * ldxstrcryptw/ldxstrdecryptw: a reversible scheme of this stand-in's own (each character of
 * 1..255 is turned within 1..255 by a key made of Count and its position, others stay as they
 * are); it decodes only what it encoded itself. */
#include <stdlib.h>
#include "lmmc.h"

static uint16_t *ldxstr(int count, const uint16_t *src, int sentido)
{
	uint16_t *r = wdup(src);
	size_t i;
	for (i = 0; r[i]; i++) {
		unsigned k = ((unsigned)count * 31u + i * 17u + 7u) % 255u;
		if (r[i] <= 255)
			r[i] = (r[i] - 1 + (sentido > 0 ? k : 255 - k)) % 255 + 1;
	}
	return r;
}

uint16_t *ldxstrcryptw(int count, const uint16_t *src)
{
	return ldxstr(count, src, 1);
}

uint16_t *ldxstrdecryptw(int count, const uint16_t *src)
{
	return ldxstr(count, src, -1);
}

void ldxstrcryptfreew(uint16_t *s)
{
	free(s);
}
