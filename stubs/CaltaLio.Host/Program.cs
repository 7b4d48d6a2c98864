// Stand-in of the phone and its Xamarin.Forms platform: Xamarin.Android and iOS can't be built on
// these machines, so this console program starts the app's shared code, prints each screen as
// text and takes the user's commands from standard input, one a line (see README.md).
using CaltaLio.Host;

var phone = new Phone(Console.Out);
string line;
while (!phone.Closed && (line = Console.ReadLine()) != null && line.Trim() != "quit")
    phone.Run(line.Trim());
