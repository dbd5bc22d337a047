// Starts the stand-in of the e-invoicing platform's REST API on 127.0.0.1 at the port given as
// the first argument (5080 when none is given) and serves it until Ctrl+C.
using System;
using System.Threading;
using LorbeZoApi;

int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
using var server = new LorbeZoApiServer();
Console.WriteLine("LorbeZo API stand-in listening on " + server.Start(port));
var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
stop.Wait();
