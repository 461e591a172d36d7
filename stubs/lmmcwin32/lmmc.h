/* Stand-in for the maker's lmmcwin32.dll (not to be had here): helpers shared by its files. */
#ifndef LMMC_H
#define LMMC_H
#include <stdint.h>
#include <stddef.h>

size_t    wlen(const uint16_t *s);
uint16_t *wdup(const uint16_t *s);
uint16_t *u2w(const char *s);           /* UTF-8 -> UTF-16, malloc'd */
char     *w2u(const uint16_t *s);       /* UTF-16 -> UTF-8, malloc'd */
char     *caminho(const uint16_t *s);   /* UTF-16 path -> UTF-8 path with '/' */

#endif
