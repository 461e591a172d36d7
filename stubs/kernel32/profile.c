/* Stand-in for Windows' kernel32 profile functions (GetPrivateProfileString and
 * WritePrivateProfileString, as Ini.IniFile declares them: default charset, so char*),
 * reading and writing real ini files: [section] lines, key=value lines, names without case. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <stdint.h>

static char *arquivo(const char *s)
{
	char *r = strdup(s), *p;
	for (p = r; *p; p++)
		if (*p == '\\') *p = '/';
	return r;
}

/* Reads the file as lines (without their line ends); returns how many. */
static int linhas(const char *caminho, char ***ls)
{
	char *nome = arquivo(caminho), buf[4096];
	FILE *f = fopen(nome, "r");
	int n = 0;
	*ls = NULL;
	free(nome);
	if (!f) return 0;
	while (fgets(buf, sizeof buf, f)) {
		buf[strcspn(buf, "\r\n")] = 0;
		*ls = realloc(*ls, (n + 1) * sizeof(char *));
		(*ls)[n++] = strdup(buf);
	}
	fclose(f);
	return n;
}

static char *apara(char *s)
{
	char *e;
	while (isspace((unsigned char)*s)) s++;
	e = s + strlen(s);
	while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
	return s;
}

/* Section name of a "[name]" line (changes the line), or NULL. */
static char *secao(char *l)
{
	char *s = apara(l), *e;
	if (*s != '[' || !(e = strchr(s, ']'))) return NULL;
	*e = 0;
	return apara(s + 1);
}

/* Finds key in section: returns the line index of the key (or -1); *fim = the line after the
 * section's last entry (or -1 when the section is missing). *valor = the value in place. */
static int procura(char **ls, int n, const char *sec, const char *chave, int *fim, char **valor)
{
	int i, dentro = 0, achou = -1;
	*fim = -1;
	for (i = 0; i < n; i++) {
		char tmp[4096], *s, *igual;
		snprintf(tmp, sizeof tmp, "%s", ls[i]);
		if ((s = secao(tmp))) {
			dentro = strcasecmp(s, sec) == 0;
			if (dentro) *fim = i + 1;
			continue;
		}
		if (!dentro) continue;
		if (*apara(tmp)) *fim = i + 1;
		snprintf(tmp, sizeof tmp, "%s", ls[i]);
		if (achou < 0 && (igual = strchr(tmp, '='))) {
			*igual = 0;
			if (strcasecmp(apara(tmp), chave) == 0) {
				achou = i;
				*valor = apara(strchr(ls[i], '=') + 1);
			}
		}
	}
	return achou;
}

static void libera(char **ls, int n)
{
	while (n--) free(ls[n]);
	free(ls);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
	char **ls, *valor = NULL;
	int n = linhas(file, &ls), fim, len;
	const char *v = def ? def : "";
	len = strlen(v);
	if (procura(ls, n, section, key, &fim, &valor) >= 0) {
		v = valor;
		len = strlen(v);
		if (len >= 2 && (v[0] == '"' || v[0] == '\'') && v[len - 1] == v[0]) {
			v++;   /* quotes around a value are taken off */
			len -= 2;
		}
	}
	if (size > 0) {
		if (len > size - 1) len = size - 1;
		memcpy(ret, v, len);
		ret[len] = 0;
	} else
		len = 0;
	libera(ls, n);
	return len;
}

int64_t WritePrivateProfileString(const char *section, const char *key, const char *val,
                                  const char *file)
{
	char **ls, *valor, *nome = arquivo(file);
	int n = linhas(file, &ls), fim, i, achou = procura(ls, n, section, key, &fim, &valor);
	FILE *f = fopen(nome, "w");
	free(nome);
	if (!f) {
		libera(ls, n);
		return 0;
	}
	for (i = 0; i < n; i++) {
		if (i == fim && achou < 0) fprintf(f, "%s=%s\n", key, val);
		if (i == achou) fprintf(f, "%s=%s\n", key, val);
		else fprintf(f, "%s\n", ls[i]);
	}
	if (fim < 0) fprintf(f, "%s[%s]\n%s=%s\n", n ? "\n" : "", section, key, val);
	else if (fim == n && achou < 0) fprintf(f, "%s=%s\n", key, val);
	fclose(f);
	libera(ls, n);
	return 1;
}
