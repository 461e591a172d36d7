/* Stand-in for the maker's lmmcwin32.dll (not to be had here): the functions behind
 * ralraro.TextFile. A text file of this stand-in is plain UTF-8, one line per writeln. */
#include <stdlib.h>
#include <string.h>
#include "lmmc.h"

Linhas *linhas_abre(const uint16_t *nome, const char *modo, int max)
{
	char *c = caminho(nome);
	FILE *f = fopen(c, modo);
	Linhas *a = NULL;
	free(c);
	if (f) {
		a = calloc(1, sizeof(Linhas));
		a->f = f;
		a->max = max;
	}
	return a;
}

void linhas_fecha(Linhas *a)
{
	if (!a) return;
	fclose(a->f);
	free(a->linha);
	free(a);
}

int linhas_fim(Linhas *a)
{
	int c;
	if (!a) return 1;
	c = getc(a->f);
	if (c == EOF) return 1;
	ungetc(c, a->f);
	return 0;
}

int linhas_escreve(Linhas *a, const uint16_t *linha)
{
	char *u;
	int n;
	if (!a) return -1;
	u = w2u(linha);
	n = fprintf(a->f, "%s\n", u);
	free(u);
	return n < 0 ? -1 : (int)wlen(linha);
}

uint16_t *linhas_le(Linhas *a)
{
	char *u = NULL;
	size_t t = 0;
	ssize_t n;
	if (!a) return NULL;
	free(a->linha);
	a->linha = NULL;
	n = getline(&u, &t, a->f);
	if (n >= 0) {
		u[strcspn(u, "\r\n")] = 0;
		a->linha = u2w(u);
		if (a->max > 0 && wlen(a->linha) > (size_t)a->max) a->linha[a->max] = 0;
	}
	free(u);
	return a->linha;
}

Linhas *textrewrite(const uint16_t *nome, int max) { return linhas_abre(nome, "w", max); }
Linhas *textreset(const uint16_t *nome, int max)   { return linhas_abre(nome, "r", max); }
Linhas *textappend(const uint16_t *nome, int max)  { return linhas_abre(nome, "a", max); }
void textclose(Linhas *a)                          { linhas_fecha(a); }
int texteof(Linhas *a)                             { return linhas_fim(a); }
void textflush(Linhas *a)                          { if (a) fflush(a->f); }
int textwriteln(Linhas *a, const uint16_t *linha)  { return linhas_escreve(a, linha); }
uint16_t *textreadln(Linhas *a)                    { return linhas_le(a); }
