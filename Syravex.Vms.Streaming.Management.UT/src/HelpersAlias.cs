// The tests name the general helpers (041's Syravex.VideoSolutions.Helpers: Security, IPAddressEx)
// as "Helpers", from a namespace that does not enclose them.
global using Helpers = Syravex.VideoSolutions.Helpers;
