/* Stand-in for the path rules of Windows' file system, for GestRP Admin under Mono. Preloaded
 * (LD_PRELOAD) into the program, it reads a backslash in a path as a folder separator, and
 * creates the missing parents of a folder, as Directory.CreateDirectory does on Windows.
 * Mono 6.8's MONO_IOMAP no longer reaches the calls of Directory. */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <limits.h>
#include <stdarg.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/time.h>
#include <unistd.h>
#include <utime.h>

/* Le chemin, avec des / à la place des \ (dans tampon s'il en avait) */
static const char *unix_path(const char *chemin, char *tampon)
{
	char *c;
	if (chemin == NULL || strchr(chemin, '\\') == NULL || strlen(chemin) >= PATH_MAX) { return chemin; }
	for (c = strcpy(tampon, chemin); *c; c++) { if (*c == '\\') { *c = '/'; } }
	return tampon;
}

/* La fonction de la libc que celle-ci remplace */
#define SUIVANTE(nom) static __typeof__(nom) *vrai; if (!vrai) { vrai = dlsym(RTLD_NEXT, #nom); }

#define UN_CHEMIN(type, nom, parametres, arguments) \
	type nom parametres { char tampon[PATH_MAX]; SUIVANTE(nom) chemin = unix_path(chemin, tampon); return vrai arguments; }

UN_CHEMIN(int, stat, (const char *chemin, struct stat *etat), (chemin, etat))
UN_CHEMIN(int, lstat, (const char *chemin, struct stat *etat), (chemin, etat))
UN_CHEMIN(int, access, (const char *chemin, int mode), (chemin, mode))
UN_CHEMIN(DIR *, opendir, (const char *chemin), (chemin))
UN_CHEMIN(int, rmdir, (const char *chemin), (chemin))
UN_CHEMIN(int, unlink, (const char *chemin), (chemin))
UN_CHEMIN(int, remove, (const char *chemin), (chemin))
UN_CHEMIN(int, chdir, (const char *chemin), (chemin))
UN_CHEMIN(int, chmod, (const char *chemin, mode_t mode), (chemin, mode))
UN_CHEMIN(char *, realpath, (const char *chemin, char *resolu), (chemin, resolu))
UN_CHEMIN(ssize_t, readlink, (const char *chemin, char *lien, size_t taille), (chemin, lien, taille))
UN_CHEMIN(int, utime, (const char *chemin, const struct utimbuf *heures), (chemin, heures))
UN_CHEMIN(int, utimes, (const char *chemin, const struct timeval heures[2]), (chemin, heures))

int open(const char *chemin, int drapeaux, ...)
{
	char tampon[PATH_MAX];
	mode_t mode = 0;
	va_list arguments;
	SUIVANTE(open)
	va_start(arguments, drapeaux);
	if (drapeaux & (O_CREAT | O_TMPFILE)) { mode = va_arg(arguments, int); }
	va_end(arguments);
	return vrai(unix_path(chemin, tampon), drapeaux, mode);
}

int rename(const char *ancien, const char *nouveau)
{
	char tampon1[PATH_MAX], tampon2[PATH_MAX];
	SUIVANTE(rename)
	return vrai(unix_path(ancien, tampon1), unix_path(nouveau, tampon2));
}

/* Mono ne coupe un chemin qu'aux / : les dossiers parents que cachaient les \ sont faits ici. */
int mkdir(const char *chemin, mode_t mode)
{
	char tampon[PATH_MAX];
	char *c;
	const char *separe = unix_path(chemin, tampon);
	int resultat;
	SUIVANTE(mkdir)
	resultat = vrai(separe, mode);
	if (resultat == 0 || errno != ENOENT || separe == chemin) { return resultat; }
	for (c = tampon + 1; *c; c++)
	{
		if (*c == '/') { *c = '\0'; vrai(tampon, mode); *c = '/'; }
	}
	return vrai(tampon, mode);
}
