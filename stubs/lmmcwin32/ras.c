/* Stand-in for the maker's lmmcwin32.dll (not to be had here): the functions behind ralraro.Ras.
 * There is no dial-up here: the entries are kept by this stand-in for the process
 * (entry_change adds or changes one), connect to a kept entry and disconnect succeed (0);
 * connect to an unknown entry gives Windows' 623 (phonebook entry not found). */
#include <stdlib.h>
#include <string.h>
#include "lmmc.h"

static uint16_t **entradas;
static int nentradas, conectada = -1;
static uint16_t *lista;

static int acha(const uint16_t *nome)
{
	int i;
	for (i = 0; i < nentradas; i++)
		if (wlen(entradas[i]) == wlen(nome) && !memcmp(entradas[i], nome, wlen(nome) * 2)) return i;
	return -1;
}

int ras_exists(const uint16_t *nome) { return acha(nome) >= 0; }

/* The names, each followed by a tab. */
uint16_t *ras_populate_entry(void)
{
	size_t n = 0, k;
	int i;
	for (i = 0; i < nentradas; i++) n += wlen(entradas[i]) + 1;
	free(lista);
	lista = malloc((n + 1) * sizeof(uint16_t));
	for (n = 0, i = 0; i < nentradas; i++) {
		for (k = 0; entradas[i][k]; k++) lista[n++] = entradas[i][k];
		lista[n++] = '\t';
	}
	lista[n] = 0;
	return lista;
}

int ras_entry_change(const uint16_t *nome, const uint16_t *usuario, const uint16_t *senha,
                     const uint16_t *dominio, const uint16_t *fone)
{
	if (acha(nome) < 0) {
		entradas = realloc(entradas, (nentradas + 1) * sizeof(uint16_t *));
		entradas[nentradas++] = wdup(nome);
	}
	return 0;
}

int ras_connect(const uint16_t *nome, const uint16_t *usuario, const uint16_t *senha,
                const uint16_t *dominio, const uint16_t *fone)
{
	conectada = acha(nome);
	return conectada < 0 ? 623 : 0;
}

int ras_disconnect(void)
{
	conectada = -1;
	return 0;
}
