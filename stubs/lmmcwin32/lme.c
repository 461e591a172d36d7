/* Stand-in for the maker's lmmcwin32.dll (not to be had here): the functions behind ralraro.LME.
 * An envelope of this stand-in is a file that starts with LME_MARCA and then holds items
 * "<tag> <bytes>\n<UTF-8 text or data>\n": F from, T to, P position, C create date, L ttl date,
 * S subject, K/V a slot's key and value, N/M/D an object's file name, mime type and contents.
 * rewrite keeps the envelope in memory and close writes it; reset reads it whole.
 * Handles are small numbers (the C# side keeps them in an int). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <sys/stat.h>
#include "lmmc.h"

#define LME_MARCA "#LME lmmcwin32-stand-in 1\n"
static const char campos[] = "FTPCLS";   /* from, to, position, create, ttl, subject */

typedef struct {
	char     *arquivo;
	int       escrever;
	uint16_t *campo[6];
	int       nslot, nobj;
	uint16_t **chave, **valor, **onome, **omime;
	char    **dado;
	long     *tam;
} Lme;

static Lme **lmes;
static int nlmes;

static Lme *lme(int *h)
{
	return h && *h > 0 && *h <= nlmes ? lmes[*h - 1] : NULL;
}

static int novo(int *h, const uint16_t *nome, int escrever)
{
	Lme *e = calloc(1, sizeof(Lme));
	int i;
	e->arquivo = caminho(nome);
	e->escrever = escrever;
	for (i = 0; i < nlmes && lmes[i]; i++);
	if (i == nlmes) lmes = realloc(lmes, ++nlmes * sizeof(Lme *));
	lmes[i] = e;
	*h = i + 1;
	return 1;
}

static void troca(uint16_t **lugar, const uint16_t *txt)
{
	free(*lugar);
	*lugar = wdup(txt);
}

static int slot(Lme *e, const uint16_t *chave)
{
	int i;
	for (i = 0; i < e->nslot; i++)
		if (wlen(e->chave[i]) == wlen(chave) && !memcmp(e->chave[i], chave, wlen(chave) * 2)) return i;
	return -1;
}

static void novo_slot(Lme *e, const uint16_t *chave)
{
	e->chave = realloc(e->chave, (e->nslot + 1) * sizeof(uint16_t *));
	e->valor = realloc(e->valor, (e->nslot + 1) * sizeof(uint16_t *));
	e->chave[e->nslot] = wdup(chave);
	e->valor[e->nslot++] = wdup(NULL);
}

static void novo_obj(Lme *e, const uint16_t *nome)
{
	int n = e->nobj++;
	e->onome = realloc(e->onome, e->nobj * sizeof(uint16_t *));
	e->omime = realloc(e->omime, e->nobj * sizeof(uint16_t *));
	e->dado = realloc(e->dado, e->nobj * sizeof(char *));
	e->tam = realloc(e->tam, e->nobj * sizeof(long));
	e->onome[n] = wdup(nome);
	e->omime[n] = wdup(NULL);
	e->dado[n] = NULL;
	e->tam[n] = 0;
}

static void grava_item(FILE *f, char tag, const char *dado, long n)
{
	fprintf(f, "%c %ld\n", tag, n);
	fwrite(dado, 1, n, f);
	fputc('\n', f);
}

static void grava_txt(FILE *f, char tag, const uint16_t *txt)
{
	char *u = w2u(txt);
	grava_item(f, tag, u, strlen(u));
	free(u);
}

int lme_islmew(const uint16_t *nome)
{
	char *c = caminho(nome), marca[64] = "";
	FILE *f = fopen(c, "rb");
	free(c);
	if (!f) return 0;
	if (!fgets(marca, sizeof marca, f)) marca[0] = 0;
	fclose(f);
	return strcmp(marca, LME_MARCA) == 0;
}

int lme_rewritew(int *h, const uint16_t *nome)
{
	char agora[16];
	uint16_t *w;
	time_t t = time(NULL);
	char *c = caminho(nome);
	FILE *f = fopen(c, "wb");
	free(c);
	if (!f) return 0;
	fclose(f);
	novo(h, nome, 1);
	strftime(agora, sizeof agora, "%Y%m%d%H%M%S", localtime(&t));
	w = u2w(agora);
	lme(h)->campo[3] = w;                            /* created now */
	lme(h)->campo[4] = u2w("99991231235959");        /* no ttl given: never expires */
	return 1;
}

int lme_resetw(int *h, const uint16_t *nome)
{
	Lme *e;
	FILE *f;
	char tag;
	long n;
	if (!lme_islmew(nome)) return 0;
	novo(h, nome, 0);
	e = lme(h);
	f = fopen(e->arquivo, "rb");
	fseek(f, strlen(LME_MARCA), SEEK_SET);
	while (fscanf(f, "%c %ld", &tag, &n) == 2 && fgetc(f) == '\n') {
		char *d = malloc(n + 1), *p;
		uint16_t *w;
		if (fread(d, 1, n, f) != (size_t)n) { free(d); break; }
		fgetc(f);
		d[n] = 0;
		if (tag == 'D' && e->nobj) {
			free(e->dado[e->nobj - 1]);
			e->dado[e->nobj - 1] = d;
			e->tam[e->nobj - 1] = n;
			continue;
		}
		w = u2w(d);
		free(d);
		if ((p = strchr(campos, tag))) troca(&e->campo[p - campos], w);
		else if (tag == 'K') novo_slot(e, w);
		else if (tag == 'V' && e->nslot) troca(&e->valor[e->nslot - 1], w);
		else if (tag == 'N') novo_obj(e, w);
		else if (tag == 'M' && e->nobj) troca(&e->omime[e->nobj - 1], w);
		free(w);
	}
	fclose(f);
	return 1;
}

void lme_closew(int *h)
{
	Lme *e = lme(h);
	int i;
	if (!e) return;
	if (e->escrever) {
		FILE *f = fopen(e->arquivo, "wb");
		if (f) {
			fputs(LME_MARCA, f);
			for (i = 0; i < 6; i++)
				if (e->campo[i]) grava_txt(f, campos[i], e->campo[i]);
			for (i = 0; i < e->nslot; i++) {
				grava_txt(f, 'K', e->chave[i]);
				grava_txt(f, 'V', e->valor[i]);
			}
			for (i = 0; i < e->nobj; i++) {
				grava_txt(f, 'N', e->onome[i]);
				grava_txt(f, 'M', e->omime[i]);
				grava_item(f, 'D', e->dado[i] ? e->dado[i] : "", e->tam[i]);
			}
			fclose(f);
		}
	}
	for (i = 0; i < 6; i++) free(e->campo[i]);
	for (i = 0; i < e->nslot; i++) { free(e->chave[i]); free(e->valor[i]); }
	for (i = 0; i < e->nobj; i++) { free(e->onome[i]); free(e->omime[i]); free(e->dado[i]); }
	free(e->chave); free(e->valor); free(e->onome); free(e->omime); free(e->dado); free(e->tam);
	free(e->arquivo);
	free(e);
	lmes[*h - 1] = NULL;
	*h = 0;
}

static void define(int *h, int i, const uint16_t *txt) { if (lme(h)) troca(&lme(h)->campo[i], txt); }
static uint16_t *campo(int *h, int i) { return lme(h) ? lme(h)->campo[i] : NULL; }

void lme_set_fromw(int *h, const uint16_t *t)        { define(h, 0, t); }
void lme_set_tow(int *h, const uint16_t *t)          { define(h, 1, t); }
void lme_set_positionw(int *h, const uint16_t *t)    { define(h, 2, t); }
void lme_set_create_datew(int *h, const uint16_t *t) { define(h, 3, t); }
void lme_set_ttl_datew(int *h, const uint16_t *t)    { define(h, 4, t); }
void lme_set_subjectw(int *h, const uint16_t *t)     { define(h, 5, t); }
uint16_t *lme_get_fromw(int *h)                      { return campo(h, 0); }
uint16_t *lme_get_tow(int *h)                        { return campo(h, 1); }
uint16_t *lme_get_positionw(int *h)                  { return campo(h, 2); }
uint16_t *lme_get_create_datew(int *h)               { return campo(h, 3); }
uint16_t *lme_get_ttl_datew(int *h)                  { return campo(h, 4); }
uint16_t *lme_get_subjectw(int *h)                   { return campo(h, 5); }

void lme_set_slotw(int *h, const uint16_t *chave, const uint16_t *valor)
{
	Lme *e = lme(h);
	int i;
	if (!e) return;
	if ((i = slot(e, chave)) < 0) {
		novo_slot(e, chave);
		i = e->nslot - 1;
	}
	troca(&e->valor[i], valor);
}

int lme_slot_get_countw(int *h) { return lme(h) ? lme(h)->nslot : 0; }

uint16_t *lme_slot_get_key_bynumw(int *h, int n)
{
	return lme(h) && n >= 0 && n < lme(h)->nslot ? lme(h)->chave[n] : NULL;
}

uint16_t *lme_slot_get_value_bynumw(int *h, int n)
{
	return lme(h) && n >= 0 && n < lme(h)->nslot ? lme(h)->valor[n] : NULL;
}

uint16_t *lme_slot_get_value_bykeyw(int *h, const uint16_t *chave)
{
	int i = lme(h) ? slot(lme(h), chave) : -1;
	return i < 0 ? NULL : lme(h)->valor[i];
}

int lme_obj_addw(int *h, const uint16_t *arquivo, const uint16_t *mime)
{
	Lme *e = lme(h);
	char *c = caminho(arquivo);
	const uint16_t *base = arquivo + wlen(arquivo);
	FILE *f = fopen(c, "rb");
	long n;
	free(c);
	if (!e || !f) {
		if (f) fclose(f);
		return 0;
	}
	while (base > arquivo && base[-1] != '/' && base[-1] != '\\') base--;
	novo_obj(e, base);
	troca(&e->omime[e->nobj - 1], mime);
	fseek(f, 0, SEEK_END);
	n = ftell(f);
	rewind(f);
	e->dado[e->nobj - 1] = malloc(n + 1);
	e->tam[e->nobj - 1] = fread(e->dado[e->nobj - 1], 1, n, f);
	fclose(f);
	return 1;
}

int lme_obj_countw(int *h) { return lme(h) ? lme(h)->nobj : 0; }

static int obj(int *h, int n) { return lme(h) && n >= 0 && n < lme(h)->nobj; }

uint16_t *lme_obj_get_filenamew(int *h, int n) { return obj(h, n) ? lme(h)->onome[n] : NULL; }
uint16_t *lme_obj_get_mimetypew(int *h, int n) { return obj(h, n) ? lme(h)->omime[n] : NULL; }
int lme_obj_get_sizew(int *h, int n)           { return obj(h, n) ? (int)lme(h)->tam[n] : -1; }

int lme_obj_extractw(int *h, int n, const uint16_t *pasta)
{
	char *p, *nome, *c;
	FILE *f;
	int ok = 0;
	if (!obj(h, n)) return 0;
	p = caminho(pasta);
	nome = w2u(lme(h)->onome[n]);
	c = malloc(strlen(p) + strlen(nome) + 2);
	mkdir(p, 0777);
	sprintf(c, "%s%s%s", p, *p && p[strlen(p) - 1] != '/' ? "/" : "", nome);
	if ((f = fopen(c, "wb"))) {
		ok = fwrite(lme(h)->dado[n] ? lme(h)->dado[n] : "", 1, lme(h)->tam[n], f) == (size_t)lme(h)->tam[n];
		ok = fclose(f) == 0 && ok;
	}
	free(p); free(nome); free(c);
	return ok;
}

int lme_obj_extract_allw(int *h, const uint16_t *pasta)
{
	int i, ok = lme(h) != NULL;
	for (i = 0; ok && i < lme(h)->nobj; i++)
		ok = lme_obj_extractw(h, i, pasta);
	return ok;
}
