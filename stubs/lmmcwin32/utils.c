/* Stand-in for the maker's lmmcwin32.dll (not to be had here): the functions behind ralraro.Utils.
 * ldxstrcryptw/ldxstrdecryptw: a reversible scheme of this stand-in's own (each character of
 * 1..255 is turned within 1..255 by a key made of Count and its position, others stay as they
 * are); it decodes only what it encoded itself.
 * passwdcryptw/passwdcmpw: see below. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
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

/* passwdcryptw: a one-way hash of this stand-in's own ("$LH$" and 16 hex digits: FNV-1a over the
 * UTF-16 text, a thousand rounds); the text it returns lives until the next call. */
static uint16_t hash[24];

uint16_t *passwdcryptw(const uint16_t *senha)
{
	uint64_t h = 14695981039346656037ULL;
	char txt[24];
	int r, i;
	size_t k;
	for (r = 0; r < 1000; r++)
		for (k = 0; k < wlen(senha); k++) {
			h ^= senha[k] + r;
			h *= 1099511628211ULL;
		}
	snprintf(txt, sizeof txt, "$LH$%016llx", (unsigned long long)h);
	for (i = 0; txt[i]; i++) hash[i] = txt[i];
	hash[i] = 0;
	return hash;
}

int passwdcmpw(const uint16_t *senha, const uint16_t *cifrada)
{
	uint16_t *h = passwdcryptw(senha);
	size_t n = wlen(h);
	return wlen(cifrada) == n && memcmp(h, cifrada, n * sizeof(uint16_t)) == 0;
}
