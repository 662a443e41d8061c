/* Stand-in for the Firefox browser: a native program, built with cc into firefox.exe, that stays
   running until it is ended, so it can be launched, found by its process name and closed. */
#include <unistd.h>

int main(void)
{
    for (;;)
        pause();
}
