/*
 * Stand-in for the game's native library "Engine" (a whole engine that is not part of this
 * project). It keeps only what the scripts call: the licence check, which always refuses, and
 * the table of audio sample lengths handed to it at boot.
 */

#define SAMPLE_SLOTS 1024

static int sampleLengths[SAMPLE_SLOTS];

/* The licence check: this stand-in never grants it. */
int DRM_CHECK(const char *apkPath)
{
	(void)apkPath;
	return 0;
}

void ENGINE_SetAudioSampleLength(int index, int length)
{
	if (index >= 0 && index < SAMPLE_SLOTS)
		sampleLengths[index] = length;
}

int ENGINE_GetAudioSampleLength(int index)
{
	if (index >= 0 && index < SAMPLE_SLOTS)
		return sampleLengths[index];
	return -1;
}
