/* Stand-in for the Windows shell's explorer.exe. Given a file: URL it is that folder's window
   and waits until it is ended; given another URL it hands it to the browser, which is not here,
   so it prints it and ends; given nothing it is the shell itself and waits. */
#include <stdio.h>
#include <string.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    if (argc > 1 && strncmp(argv[1], "file:", 5) != 0) {
        printf("browser: %s\n", argv[1]);
        return 0;
    }
    for (;;)
        pause();
}
