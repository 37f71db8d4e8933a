/*
 * Opens the ValidateDB dialog modally with the first command-line argument, or null.
 */
using System;
using MiniSqlQuery;

static class Program {
    [STAThread]
    static void Main(string[] args) {
        new ValidateDB(args.Length > 0 ? args[0] : null).ShowDialog();
    }
}
