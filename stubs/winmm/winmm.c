/* Stand-in for the Windows sound-device query (winmm.dll's waveOutGetNumDevs): this machine's
   count of sound output devices, the ALSA playback devices under /dev/snd. */
#include <dirent.h>
#include <string.h>

unsigned int waveOutGetNumDevs(void) {
	unsigned int count = 0;
	DIR *dir = opendir("/dev/snd");
	struct dirent *entry;
	if (!dir) return 0;
	while ((entry = readdir(dir)) != NULL) {
		size_t n = strlen(entry->d_name);
		if (strncmp(entry->d_name, "pcmC", 4) == 0 && entry->d_name[n - 1] == 'p') count++;
	}
	closedir(dir);
	return count;
}
