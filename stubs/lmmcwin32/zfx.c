/* Stand-in for the maker's lmmcwin32.dll (not to be had here): the functions behind ralraro.ZFX.
 * A package of this stand-in is a line file (see textfile.c) whose first line is ZFX_MARCA;
 * zfxreset opens only files that start with it. */
#include <string.h>
#include "lmmc.h"

#define ZFX_MARCA "#ZFX lmmcwin32-stand-in 1"

Linhas *zfxrewrite(const uint16_t *nome)
{
	Linhas *a = linhas_abre(nome, "w", 0);
	if (a) fprintf(a->f, "%s\n", ZFX_MARCA);
	return a;
}

Linhas *zfxreset(const uint16_t *nome)
{
	char marca[64] = "";
	Linhas *a = linhas_abre(nome, "r", 0);
	if (a && (!fgets(marca, sizeof marca, a->f) || strcmp(marca, ZFX_MARCA "\n") != 0)) {
		linhas_fecha(a);
		a = NULL;
	}
	return a;
}

void zfxclose(Linhas *a)                          { linhas_fecha(a); }
int zfxeof(Linhas *a)                             { return linhas_fim(a); }
void zfxflush(Linhas *a)                          { if (a) fflush(a->f); }
int zfxwriteln(Linhas *a, const uint16_t *linha)  { return linhas_escreve(a, linha); }
uint16_t *zfxgets(Linhas *a)                      { return linhas_le(a); }
