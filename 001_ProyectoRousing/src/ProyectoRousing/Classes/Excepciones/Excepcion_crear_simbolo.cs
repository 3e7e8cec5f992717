/*
 * Exception type that carries only a caller-supplied message.
 */
using System;

namespace Classes.Excepciones
{
    class Excepcion_crear_simbolo : Exception
    {
        public Excepcion_crear_simbolo(String msg) : base(msg)
        {
        }
    }
}
