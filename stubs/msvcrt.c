/*
 * Replacement for the two Windows C runtime console calls that the programs import
 * from msvcrt.dll: _getch and _kbhit, on standard input. On a terminal each call
 * switches off canonical mode and echo for its own length, so a single key counts.
 */
#include <poll.h>
#include <termios.h>
#include <unistd.h>

static int SingleKeyMode(struct termios *saved)
{
    struct termios raw;
    if (tcgetattr(STDIN_FILENO, saved) != 0)
        return 0;
    raw = *saved;
    raw.c_lflag &= ~(ICANON | ECHO);
    raw.c_cc[VMIN] = 1;
    raw.c_cc[VTIME] = 0;
    tcsetattr(STDIN_FILENO, TCSANOW, &raw);
    return 1;
}

/* One key without echo and without Enter, or -1 at the end of input. */
int _getch(void)
{
    struct termios saved;
    unsigned char key;
    int terminal = SingleKeyMode(&saved);
    ssize_t count = read(STDIN_FILENO, &key, 1);
    if (terminal)
        tcsetattr(STDIN_FILENO, TCSANOW, &saved);
    return count == 1 ? key : -1;
}

/* Nonzero when a key is waiting or input has ended; takes nothing and does not block. */
int _kbhit(void)
{
    struct termios saved;
    struct pollfd input = { STDIN_FILENO, POLLIN, 0 };
    int terminal = SingleKeyMode(&saved);
    int ready = poll(&input, 1, 0);
    if (terminal)
        tcsetattr(STDIN_FILENO, TCSANOW, &saved);
    return ready > 0;
}
