/* Stand-in for the maker's lmmcwin32.dll (not to be had here): the functions behind ralraro.MMC,
 * the client of the maker's communication server. The "server" is a folder of this machine named
 * by the environment variable LMMC_PASTA_REMOTA; each remote dir ID is a subfolder of it (LOG,
 * UPLOAD, DOWNLOAD, ENV, SQL, POBOX, RUN, MAIL). connect succeeds when that folder exists, login
 * is accepted, files are sent to, got from, found, compared and deleted there, remote date/time
 * is this machine's, exec runs the command by /bin/sh in that folder. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <fnmatch.h>
#include <dirent.h>
#include <unistd.h>
#include <fcntl.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include "lmmc.h"

static const char *pastas[] = { "", "LOG", "UPLOAD", "DOWNLOAD", "ENV", "SQL", "POBOX", "RUN", "MAIL" };
static int estado, perfil, tempo, transf, proc;   /* estado: 0 off, 1 connected, 2 logged in */
static uint16_t *resposta, *erro, *fnome, *fdata, *fhora, *anome, *adata, *ahora;
static long fsize, asize;
static DIR *busca;
static char *bpasta, *bpadrao;

static void texto(uint16_t **lugar, const char *s)
{
	free(*lugar);
	*lugar = u2w(s);
}

static int falha(const char *msg)
{
	texto(&erro, msg);
	return 0;
}

/* Full path of a remote file (malloc'd); creates its folder. NULL when not connected. */
static char *remoto(int dir, const uint16_t *nome)
{
	const char *raiz = getenv("LMMC_PASTA_REMOTA");
	char *n, *r;
	if (estado == 0 || !raiz || dir < 1 || dir > 8) return NULL;
	n = caminho(nome);
	r = malloc(strlen(raiz) + strlen(n) + 16);
	sprintf(r, "%s/%s", raiz, pastas[dir]);
	mkdir(r, 0777);
	sprintf(r + strlen(r), "/%s", n);
	free(n);
	return r;
}

/* date (YYYYMMDD) and time (HHMMSS) of a file */
static void quando(const char *arq, long *tam, uint16_t **data, uint16_t **hora)
{
	struct stat st;
	char d[16] = "", h[16] = "";
	if (stat(arq, &st) == 0) {
		strftime(d, sizeof d, "%Y%m%d", localtime(&st.st_mtime));
		strftime(h, sizeof h, "%H%M%S", localtime(&st.st_mtime));
		*tam = st.st_size;
	}
	texto(data, d);
	texto(hora, h);
}

static int copia(const char *de, const char *para)
{
	FILE *a = fopen(de, "rb"), *b = a ? fopen(para, "wb") : NULL;
	char buf[8192];
	size_t n;
	int ok = a && b;
	transf = 0;
	while (ok && (n = fread(buf, 1, sizeof buf, a)) > 0) {
		ok = fwrite(buf, 1, n, b) == n;
		transf += n;
	}
	if (a) fclose(a);
	if (b) ok = fclose(b) == 0 && ok;
	return ok ? 1 : falha("arquivo não pôde ser copiado");
}

void mmc_setprofilew(int p)               { perfil = p; }
void mmc_setmessagew(void *janela, int n) { }
void mmc_settimeoutw(int t)               { tempo = t; }
int mmc_statusw(void)                     { return estado; }
int mmc_file_transfw(void)                { return transf; }
int mmc_proc_statew(void)                 { return proc; }
uint16_t *mmc_responsew(void)             { return resposta; }
uint16_t *mmc_errormsgw(void)             { return erro; }
uint16_t *mmc_findfilenamew(void)         { return fnome; }
int mmc_findfilesizew(void)               { return (int)fsize; }
uint16_t *mmc_findfiledatew(void)         { return fdata; }
uint16_t *mmc_findfiletimew(void)         { return fhora; }
uint16_t *mmc_file_namew(void)            { return anome; }
int mmc_file_sizew(void)                  { return (int)asize; }
uint16_t *mmc_file_datew(void)            { return adata; }
uint16_t *mmc_file_timew(void)            { return ahora; }

uint16_t *mmc_serververw(void)
{
	static uint16_t *versao;
	if (!versao) versao = u2w("lmmcwin32 stand-in 1 (local folder)");
	return versao;
}

int mmc_connectw(const uint16_t *ip, const uint16_t *porta, const uint16_t *segredo)
{
	const char *raiz = getenv("LMMC_PASTA_REMOTA");
	struct stat st;
	if (!raiz || stat(raiz, &st) != 0 || !S_ISDIR(st.st_mode))
		return falha("LMMC_PASTA_REMOTA não é uma pasta");
	estado = 1;
	texto(&resposta, raiz);
	return 1;
}

int mmc_loginw(const uint16_t *usuario, const uint16_t *senha)
{
	if (estado == 0) return falha("não conectado");
	estado = 2;
	return 1;
}

int mmc_quitw(void)
{
	if (estado == 2) estado = 1;
	return 1;
}

void mmc_disconnectw(void)
{
	estado = 0;
}

int mmc_datetimew(void)
{
	char s[16];
	time_t t = time(NULL);
	strftime(s, sizeof s, "%Y%m%d%H%M%S", localtime(&t));
	texto(&resposta, s);
	return 1;
}

int mmc_uniqw(void)
{
	static int n;
	char s[48];
	sprintf(s, "%ld%05d%04d", (long)time(NULL), (int)getpid() % 100000, ++n % 10000);
	texto(&resposta, s);
	return 1;
}

int mmc_fileexistsw(int dir, const uint16_t *nome)
{
	char *r = remoto(dir, nome);
	int ok = r && access(r, F_OK) == 0;
	free(r);
	return ok;
}

int mmc_filedeletew(int dir, const uint16_t *nome)
{
	char *r = remoto(dir, nome);
	int ok = r && unlink(r) == 0;
	free(r);
	return ok ? 1 : falha("arquivo remoto não pôde ser apagado");
}

int mmc_filecmpw(const uint16_t *local, int dir, const uint16_t *nome)
{
	char *l = caminho(local), *r = remoto(dir, nome);
	FILE *a = fopen(l, "rb"), *b = r ? fopen(r, "rb") : NULL;
	int ca = 0, cb = 0, ok = a && b;
	while (ok && (ca = getc(a)) == (cb = getc(b)) && ca != EOF);
	ok = ok && ca == cb;
	if (a) fclose(a);
	if (b) fclose(b);
	free(l);
	free(r);
	return ok;
}

int mmc_sendfilew(const uint16_t *local, int dir, const uint16_t *nome)
{
	char *l = caminho(local), *r = remoto(dir, nome);
	int ok;
	proc = 200;
	ok = r ? copia(l, r) : falha("não conectado");
	if (ok) {
		texto(&anome, l);
		quando(r, &asize, &adata, &ahora);
		proc = 204;
	}
	free(l);
	free(r);
	return ok;
}

int mmc_getfilew(int dir, const uint16_t *nome, const uint16_t *local)
{
	char *l = caminho(local), *r = remoto(dir, nome);
	int ok;
	proc = 300;
	ok = r ? copia(r, l) : falha("não conectado");
	if (ok) {
		texto(&anome, r);
		quando(r, &asize, &adata, &ahora);
		proc = 304;
	}
	free(l);
	free(r);
	return ok;
}

/* findfirst/findnext give 1 while there is a file matching the pattern, 0 at the end. */
int mmc_findnextw(void)
{
	struct dirent *d;
	char *arq;
	while (busca && (d = readdir(busca)))
		if (d->d_name[0] != '.' && fnmatch(bpadrao, d->d_name, 0) == 0) {
			texto(&fnome, d->d_name);
			arq = malloc(strlen(bpasta) + strlen(d->d_name) + 2);
			sprintf(arq, "%s/%s", bpasta, d->d_name);
			quando(arq, &fsize, &fdata, &fhora);
			free(arq);
			return 1;
		}
	return 0;
}

void mmc_findclosew(void)
{
	if (busca) closedir(busca);
	busca = NULL;
	free(bpasta);
	bpasta = NULL;
}

int mmc_findfirstw(int dir, const uint16_t *padrao)
{
	char *r = remoto(dir, padrao), *b;
	mmc_findclosew();
	if (!r) return falha("não conectado");
	b = strrchr(r, '/');
	*b = 0;
	bpasta = r;
	bpadrao = b + 1;
	if (!*bpadrao) bpadrao = "*";
	busca = opendir(bpasta);
	return mmc_findnextw();
}

int mmc_execw(int flags, const uint16_t *comando, const uint16_t *entrada, const uint16_t *saida)
{
	const char *raiz = getenv("LMMC_PASTA_REMOTA");
	char *c = w2u(comando), *e = caminho(entrada), *s = caminho(saida);
	int st = -1;
	pid_t pid;
	proc = 400;
	if (estado && raiz && (pid = fork()) >= 0) {
		if (pid == 0) {
			if (chdir(raiz) != 0) _exit(127);
			if ((flags & 0x0001) && dup2(open(e, O_RDONLY), 0) < 0) _exit(127);
			if ((flags & 0x0004) && dup2(open(s, O_WRONLY | O_CREAT | O_TRUNC, 0666), 1) < 0) _exit(127);
			execl("/bin/sh", "sh", "-c", c, (char *)NULL);
			_exit(127);
		}
		waitpid(pid, &st, 0);
	}
	free(c);
	free(e);
	free(s);
	proc = 407;
	return st == 0 ? 1 : falha("comando remoto falhou");
}
