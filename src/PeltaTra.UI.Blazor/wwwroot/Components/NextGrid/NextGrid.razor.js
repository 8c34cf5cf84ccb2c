// The grid imports this module after its first render; it needs no script of its own.
export {};
