/* Stand-in for the maker's lmmcwin32.dll (not to be had here): the functions behind
 * ralraro.Upgrade. addxferw appends "date time<TAB>status<TAB>text" to the transfer log (the file
 * named by LMMC_XFERLOG, else xfer.log in the current folder; bCreate starts it anew);
 * pack_extract extracts every object of a package of this stand-in's own form (an LME envelope,
 * see lme.c) into a folder and gives how many, or -1; runappw starts a program (param split at
 * spaces into its arguments) without waiting and gives its process id, or 0. */
#include <stdio.h>
#include <stdlib.h>
#include <time.h>
#include <unistd.h>
#include "lmmc.h"

void addxferw(int criar, const uint16_t *status, const uint16_t *texto)
{
	const char *log = getenv("LMMC_XFERLOG");
	char quando[32], *s = w2u(status), *t = w2u(texto);
	time_t agora = time(NULL);
	FILE *f = fopen(log && *log ? log : "xfer.log", criar ? "w" : "a");
	strftime(quando, sizeof quando, "%d/%m/%Y %H:%M:%S", localtime(&agora));
	if (f) {
		fprintf(f, "%s\t%s\t%s\n", quando, s, t);
		fclose(f);
	}
	free(s);
	free(t);
}

int pack_extract(const uint16_t *pacote, const uint16_t *pasta)
{
	int h = 0, n, ok;
	if (!lme_resetw(&h, pacote)) return -1;
	n = lme_obj_countw(&h);
	ok = lme_obj_extract_allw(&h, pasta);
	lme_closew(&h);
	return ok ? n : -1;
}

unsigned int runappw(const uint16_t *programa, const uint16_t *param)
{
	char *p = caminho(programa), *a = w2u(param);
	pid_t pid = fork();
	if (pid == 0) {
		/* the shell splits $1 at spaces; nothing else in it is interpreted */
		execl("/bin/sh", "sh", "-c", "set -f; exec \"$0\" $1", p, a, (char *)NULL);
		_exit(127);
	}
	free(p);
	free(a);
	return pid > 0 ? (unsigned int)pid : 0;
}
