using TordeRel;
