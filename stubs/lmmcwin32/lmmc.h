/* Stand-in for the maker's lmmcwin32.dll (not to be had here): helpers shared by its files. */
#ifndef LMMC_H
#define LMMC_H
#include <stdint.h>
#include <stddef.h>
#include <stdio.h>

size_t    wlen(const uint16_t *s);
uint16_t *wdup(const uint16_t *s);
uint16_t *u2w(const char *s);           /* UTF-8 -> UTF-16, malloc'd */
char     *w2u(const uint16_t *s);       /* UTF-16 -> UTF-8, malloc'd */
char     *caminho(const uint16_t *s);   /* UTF-16 path -> UTF-8 path with '/' */

/* An open line file (TextFile and ZFX): the lines are UTF-8 text ending in '\n'. */
typedef struct {
	FILE     *f;
	int       max;      /* longest line readln gives back, in characters (0 = no limit) */
	uint16_t *linha;    /* what the last readln gave back; freed by the next one or close */
} Linhas;

Linhas   *linhas_abre(const uint16_t *nome, const char *modo, int max);
void      linhas_fecha(Linhas *a);
int       linhas_fim(Linhas *a);
int       linhas_escreve(Linhas *a, const uint16_t *linha);
uint16_t *linhas_le(Linhas *a);

/* lme.c, used by pack_extract (upgrade.c) */
int lme_resetw(int *h, const uint16_t *nome);
void lme_closew(int *h);
int lme_obj_countw(int *h);
int lme_obj_extract_allw(int *h, const uint16_t *pasta);

#endif
